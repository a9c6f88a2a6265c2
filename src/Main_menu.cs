/*
 * Main menu logic: sets the unlocked "Level" value on first run and routes named buttons to a
 * scene load, external store pages or quitting.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Main_menu : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {


        // A missing key reads as 0, so a first launch starts with "Level" 2, which unlocks
        // level-select buttons named 0 and 1.
        if (PlayerPrefs.GetInt("Level") == 0)

        {
            PlayerPrefs.SetInt("Level", 2);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Btn_Controll(string Btn_Name)
    {
        // Names are compared exactly and case-sensitively; "yes", "no" and unknown names change
        // nothing.
        if (Btn_Name == "Play")
        {
            SceneManager.LoadScene(2);
          
        }

        else if (Btn_Name == "More")
        {
            Application.OpenURL("https://store.example/apps/developer?id=Example+Studio");
        }


        else if (Btn_Name == "Review")
        {
            Application.OpenURL("https://store.example/apps/details?id=com.example.herogame");
        }

        else if (Btn_Name == "exit")
        {
            Application.Quit();
        }

        else if (Btn_Name == "yes")
        {
          
        }
        else if (Btn_Name == "no")
        {
           
        }



    }
}
