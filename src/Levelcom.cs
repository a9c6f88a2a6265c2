/*
 * Level-select button logic: each button reads its level number from its own name and is
 * interactable only below the stored "Level" value; pressing one shows the loading panel and
 * stores the chosen level under "Levelup".
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

using UnityEngine.SceneManagement;

public class Levelcom : MonoBehaviour
{
    public GameObject loadingPanel;
    public int num;

    Button myButton;

    void Awake()
    {
        if (gameObject.GetComponent<Button>())
        {
            myButton = GetComponent<Button>();
            // The button's name must be an integer string, or int.Parse throws.
            num = int.Parse(myButton.name);
        }

    }

    void Start()
    {
        if (myButton)
        {
            // Example: with "Level" at 2, buttons named 0 and 1 are interactable and 2 is not.
            if (num < PlayerPrefs.GetInt("Level"))
            {
                myButton.interactable = true;
            }
            else
            {
                myButton.interactable = false;
            }
        }
    }


    public void BtnControl(int level)
    {
        loadingPanel.SetActive(true);


        PlayerPrefs.SetInt("Levelup", level);
    }

    public void backtomain()
    {
        SceneManager.LoadScene(1);
    }
}
