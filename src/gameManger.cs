/*
 * Runs a level scene in which the index stored under "Levelup" picks the spawn point, level
 * object, destinations, passenger, dancing character and countdown length from parallel arrays.
 * The starting dialog's "ok" button reveals the controls and timer. Reaching the first destination
 * swaps in the second, and reaching the second starts a dancing sequence that opens the completion
 * menu three seconds later. Kills reported through enemy_ can also complete a level, and a
 * countdown that reaches zero opens the game-over dialog. A static instance set in Awake gives
 * other scripts access.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class gameManger : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake, so it is set before any Start of objects loaded with the scene; a second
    /// instance overwrites it.
    /// </summary>
    public static gameManger instance;
    /// <summary>
    /// Menu index 0 is pause, 1 is shown on player death and 2 on level completion.
    /// </summary>
    public GameObject [] Menus;
    int levelValue;

    /// <summary>
    /// player_transform, Levels, Destination_1, Destinaltion_2, Character_passenger and
    /// Dancing_Character are all indexed by "Levelup", so each needs an entry for every playable
    /// level.
    /// </summary>
    public GameObject[] player_transform;

    public GameObject[] Information_Panel;

    public GameObject playerObject;
    public GameObject[] Levels;
    public GameObject[] Destination_1;
    public GameObject[] Destinaltion_2;
    public GameObject[] Character_passenger;
    public GameObject[] Dancing_Character;

    public int enemy_counter;
    /// <summary>
    /// Seconds left on the countdown, set by timeManagement and lowered by Update.
    /// </summary>
    float time;
    public Text LableText;
    /// <summary>
    /// Kills toward the current level's target; Objective_Complete resets it to 0 on completion for
    /// every level except 0.
    /// </summary>
    int enemy_count;
  public  GameObject Ui_Control;
  /// <summary>
  /// Static, so it holds whatever object was found by tag in the most recent Start.
  /// </summary>
  public  static GameObject time_Control;

    public GameObject startingDialog;
    public GameObject GameoverDialogue;

   
    /// <summary>
    /// One-shot latch that lets game_end run only the first time the countdown reaches 0.
    /// </summary>
    bool endGameOnTimeout = true;

    /// <summary>
    /// The countdown only runs after the starting dialog's "ok" button sets this, until the level
    /// is completed.
    /// </summary>
    bool timerRunning;


    // player postion Changing
    public void player_changePosition()
    {
        // Copies the current level's spawn point position to the player.
        playerObject.transform.position = new Vector3(player_transform[PlayerPrefs.GetInt("Levelup")].transform.position.x, player_transform[PlayerPrefs.GetInt("Levelup")].transform.position.y, player_transform[PlayerPrefs.GetInt("Levelup")].transform.position.z);
    }


    private void Awake() {
        instance = this;    
    }

    private void Start() {
        // The controls stay hidden and the timer text disabled until the "ok" case of Btn_control
        // turns them on.
        Ui_Control.SetActive(false);
        player_changePosition();
        // A GameObject tagged "timer" with a Text component must exist in the scene, or the next
        // line throws.
        time_Control = GameObject.FindGameObjectWithTag("timer");
        time_Control.GetComponent<Text>().enabled = false;
        // Sets time for the current level before anything can start the countdown.
        timeManagement();

       
    levelactive();
        Debug.Log("levelup"+PlayerPrefs.GetInt("Levelup"));
        
    }
    public void de_activatePassenger()
    {
        Character_passenger[PlayerPrefs.GetInt("Levelup")].SetActive(false);
    }


    public   void Active_Dancing_Character()
    {
        // Completion by reaching the final destination: shows this level's dancing character and
        // hides the controls and the timer object before the delayed completion.
        Dancing_Character[PlayerPrefs.GetInt("Levelup")].SetActive(true);
        Ui_Control.SetActive(false);
        time_Control.SetActive(false);
        // The countdown stops, so it cannot end the game during the wait below.
        timerRunning = false;
        StartCoroutine(Dely_For_LevelComplete());
    }
    IEnumerator Dely_For_LevelComplete()
    {
        // Three seconds of scaled time pass with the dancing character visible. Then come the
        // unlock check, the AdPlugin interstitial call, menu 2 and a full freeze.
        yield return new WaitForSeconds(3f);
        Debug.Log("Level_Complete");
        setLevelPreferances();

        AdPlugin.Instance.ShowInterstital();
        load_Menu(2);
        Time.timeScale = 0;
        
    }

    public void enemy_()
    {
        Debug.LogError("Dead call");
        enemy_counter++;
        // Each kill adds one to enemy_count.
        Objective_Complete(1);
        
    }

    public void startinggame()
    {
        Time.timeScale = 1;
    }

    void Update()
    {
        if(timerRunning)
        {
            // Mathf.Max keeps time from going below zero, so the label never shows a negative
            // value.
            time = Mathf.Max(0, time - Time.deltaTime);

            // Example: time 75.5 shows "1:15:50"; the countdown stops at 0.
            LableText.text = string.Format("{0:0}:{1:00}:{2:00}", Mathf.Floor(time / 60), Mathf.Floor(time % 60), Mathf.Floor(time * 100 % 100));
            // endGameOnTimeout is cleared after the first call, so game_end runs only once, even
            // though timerRunning stays true and this branch repeats every frame.
            if(time<=0)
            {
                if(endGameOnTimeout)
                {
                    game_end();
                }
                endGameOnTimeout = false;

            }
        }
        

    }

    // timer management

    public void timeManagement()
    {
        // Countdown lengths in seconds per level; for example, level 3 gets 120 and level 9 gets
        // 420. Only levels 0 to 10 have a case, and any other level leaves time at its current
        // value.
        if(PlayerPrefs.GetInt("Levelup")==0)
        {
            time = 60f;
        }
        if(PlayerPrefs.GetInt("Levelup") == 1)
        {
            time = 80f;
        }
        if (PlayerPrefs.GetInt("Levelup") == 2)
        {
            time = 90f;
        }
        if (PlayerPrefs.GetInt("Levelup") == 3)
        {
            time = 120f;
        }
        if (PlayerPrefs.GetInt("Levelup") == 4)
        {
            time = 90f;
        }
        if (PlayerPrefs.GetInt("Levelup") == 5)
        {
            time = 100f;
        }
        if (PlayerPrefs.GetInt("Levelup") == 6)
        {
            time = 80f;
        }
        if (PlayerPrefs.GetInt("Levelup") == 7)
        {
            time = 70f;
        }
        if (PlayerPrefs.GetInt("Levelup") == 8)
        {
            time = 60f;
        }
        if (PlayerPrefs.GetInt("Levelup") == 9)
        {
            time = 420f;
        }
        if (PlayerPrefs.GetInt("Levelup") == 10)
        {
            time = 400F;
        }




    }

    public void game_end_onplayerDead()
    {

        // Player death goes through load_Menu, so it also hides the controls and sets "ShowAd";
        // timeScale is left as it is.
        load_Menu(1);
    }

    public void game_end()
    {
        Debug.Log("Gameover");
        // Timeout end: shows the game-over dialog, calls the AdPlugin interstitial and freezes
        // time; the "Main" and "Retry" buttons later set timeScale back to 1.
        GameoverDialogue.SetActive(true);
       
        AdPlugin.Instance.ShowInterstital();
        Time.timeScale = 0;

    }

    // Mangne Methodes
    public void load_Menu(int menu_index)
    {

        // Every menu opened through here sets "ShowAd" to 1, the pause menu included.
        PlayerPrefs.SetInt("ShowAd", 1);
        Menus[menu_index].SetActive(true);
      

        Ui_Control.SetActive(false);
        
    }
    public void unload_Menu(int menu_index)
    {

        // Hides the menu and brings the controls back; the "Resume" button uses this for menu 0.
        Menus[menu_index].SetActive(false);

        Ui_Control.SetActive(true);

        
    }



    // pause
    public void Btn_Pause()
    {

        // Pausing calls ShowInterstitialUnity before opening menu 0 and setting timeScale to 0.
        AdPlugin.Instance.ShowInterstitialUnity();
        load_Menu(0);
        Time.timeScale = 0;
       
       
    }

    public void Btn_control(string Btn_Name)
    {
        // Named-button handler. Each scene change first sets timeScale to 1, because the menus
        // that lead here leave it at 0 and the value would carry into the loaded scene. Unknown
        // names do nothing.
        if (Btn_Name == "Main")
        {
            Time.timeScale = 1;
            SceneManager.LoadScene(1);

        }


        else if (Btn_Name == "Resume")
        {
            Time.timeScale = 1;
            unload_Menu(0);

           


        }


        else if (Btn_Name == "Retry")
        {
            Time.timeScale = 1;
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);



        }

        else if (Btn_Name == "Next")
        {

            // Advances "Levelup" by one with no upper bound before loading build index 3, so the
            // level-indexed arrays in the next scene must cover the new value.
            PlayerPrefs.SetInt("Levelup", PlayerPrefs.GetInt("Levelup") + 1);


            Time.timeScale = 1;
            SceneManager.LoadScene(3);



        }
        else if (Btn_Name == "Rate")
        {
           Application.OpenURL("https://store.example/apps/details?id=com.example.herogame");
        }
        else if (Btn_Name == "More")
        {
             Application.OpenURL("https://store.example/apps/developer?id=Example+Studio");
        }


        else if (Btn_Name == "ok")
        {
            // Starts play: hides the starting dialog, shows the controls and timer text, starts
            // the countdown and restores time.
            startingDialog.SetActive(false);
            Ui_Control.SetActive(true);
            time_Control.GetComponent<Text>().enabled = true;
            timerRunning = true;

            Time.timeScale = 1;

        }
    }

    void levelactive()
    {
        // Activates the current level and its first destination; the second destination is turned
        // on only by Points_active.
        Levels[PlayerPrefs.GetInt("Levelup")].SetActive(true);
        Destination_1[PlayerPrefs.GetInt("Levelup")].SetActive(true);
    }

    public void Points_active()
    {
         Destinaltion_2[PlayerPrefs.GetInt("Levelup")].SetActive(true);
        // Destroy takes effect at the end of the frame, after the second destination has already
        // been enabled.
        Destroy(Destination_1[PlayerPrefs.GetInt("Levelup")]);

    }

    public void Destroy_Destination2()
    {
        Destroy(Destinaltion_2[PlayerPrefs.GetInt("Levelup")]);

    }


    /// <summary>
    /// Adds the kills and compares enemy_count with the current level's target: 1 for levels 0 and
    /// 1, 2 for levels 2 to 4, 3 for levels 5 to 7 and 4 for levels 8 and 9. Levels 10 and above
    /// never complete here. A match shows menu 2, tries to raise the unlock and freezes time.
    /// Matching uses ==, so a total that skips past its target does not complete the level.
    /// </summary>
    public void Objective_Complete(int total_kill)
    {
        enemy_count += total_kill;

        // Level 0 is the only branch that keeps enemy_count after completing.
        if (PlayerPrefs.GetInt("Levelup") == 0)
        {
            if (enemy_count == 1)
            {
               
                load_Menu(2);
                setLevelPreferances();
                Time.timeScale = 0;
            }
        }

        else if (PlayerPrefs.GetInt("Levelup") == 1)
        {
            if (enemy_count == 1)
            {
                enemy_count = 0;
                load_Menu(2);
                setLevelPreferances();
                Time.timeScale = 0;
            }
        }
        else if (PlayerPrefs.GetInt("Levelup") == 2)
        {
            if (enemy_count == 2)
            {
                enemy_count = 0;
                load_Menu(2);
                setLevelPreferances();
                Time.timeScale = 0;
            }
        }
        else if (PlayerPrefs.GetInt("Levelup") == 3)
        {
            if (enemy_count == 2)
            {
                enemy_count = 0;
                load_Menu(2);
                setLevelPreferances();
                Time.timeScale = 0;
            }
        }
        else if (PlayerPrefs.GetInt("Levelup") == 4)
        {
            if (enemy_count == 2)
            {
                enemy_count = 0;
                load_Menu(2);
                setLevelPreferances();
                Time.timeScale = 0;
            }
        }
        else if (PlayerPrefs.GetInt("Levelup") == 5)
        {
            if (enemy_count == 3)
            {
                enemy_count = 0;
                load_Menu(2);
                setLevelPreferances();
                Time.timeScale = 0;
            }
        }
        else if (PlayerPrefs.GetInt("Levelup") == 6)
        {
            if (enemy_count == 3)
            {
                enemy_count = 0;
                load_Menu(2);
                setLevelPreferances();
                Time.timeScale = 0;
            }
        }
        else if (PlayerPrefs.GetInt("Levelup") == 7)
        {
            if (enemy_count == 3)
            {
                enemy_count = 0;
                load_Menu(2);
                setLevelPreferances();
                Time.timeScale = 0;
            }
        }
        else if (PlayerPrefs.GetInt("Levelup") == 8)
        {
            if (enemy_count == 4)
            {
                enemy_count = 0;
                load_Menu(2);
                setLevelPreferances();
                Time.timeScale = 0;
            }
        }
        else if (PlayerPrefs.GetInt("Levelup") == 9)
        {
            if (enemy_count == 4)
            {
              enemy_count = 0;
                load_Menu(2);
                setLevelPreferances();
                Time.timeScale = 0;
            }
        }
        else if (PlayerPrefs.GetInt("Levelup") == 10)
        {
            
        }
    }

    //Level preferances

    void setLevelPreferances()
    {
        // Same unlock rule as in GameManager: "Level" rises by one only when it is exactly two
        // above "Levelup". For example, "Level" 4 with "Levelup" 2 becomes 5.
        if (PlayerPrefs.GetInt("Levelup") < PlayerPrefs.GetInt("Level") && PlayerPrefs.GetInt("Level") - PlayerPrefs.GetInt("Levelup") == 2)
        {
            PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
        }
    }
}
