/*
 * Runs one gameplay scene from PlayerPrefs values. Start reads the level index stored under
 * "Levelup" and moves the player to that level's spawn point. After one second it shows the dialog
 * button and freezes time until disappearDialog activates the level and the HUD. Enemy kills
 * arrive through enemyCounter, which compares a running total with a per-level target. On a match
 * it starts the level-complete coroutine and may raise the unlocked "Level" value, while
 * PlayerHealthStatus ends the game when health runs out. Menus are shown by index in Menues, and
 * most transitions pair a menu change with a change to Time.timeScale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;



public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Indexed by the calls in this class: 0 is the pause menu, 1 is shown when health runs out,
    /// and 2 is shown on level completion.
    /// </summary>
    public GameObject[] Menues;
    /// <summary>
    /// Both labels show the same "Cash" value, rewritten every frame by Update.
    /// </summary>
    public Text display_cash, display_cash1;
    public GameObject resumeMenuparent;
    /// <summary>
    /// Starting health; PlayerHealthStatus subtracts each hit from it and ends the game at zero or
    /// below.
    /// </summary>
    public int player_heatlh = 100;
    /// <summary>
    /// Running kill total, only ever increased by enemyCounter and never reset here, so each
    /// level's target is compared against every kill reported to this component.
    /// </summary>
    int total_enemy;

    public GameObject player;
    /// <summary>
    /// game_levels and levelPlayerPoints are both indexed by the "Levelup" value, so each must have
    /// an entry for every level that can be chosen.
    /// </summary>
    public GameObject[] game_levels;
    public GameObject[] levelPlayerPoints;


    public GameObject dbox;
    public GameObject hud;
    public Text dtext;
    public GameObject switch_btn;

    public GameObject dialog_btn;


    // Use this for initialization
    void Start()
    {
        // The switch button is shown only when the stored "btn_switch" value is exactly 1; a
        // missing key reads as 0 and hides it.
        if(PlayerPrefs.GetInt("btn_switch")==1)
        {
            switch_btn.SetActive(true);
        }
        else
        {
            switch_btn.SetActive(false);
        }
        // The HUD and dialog button start hidden; dialogDisplay reveals the button after one
        // second, and disappearDialog later turns the HUD on.
        hud.SetActive(false);
        dialog_btn.SetActive(false);
        StartCoroutine(dialogDisplay());
        // Copies the current level's spawn point position to the player; "Levelup" must be a valid
        // index into levelPlayerPoints or this line throws.
        player.transform.position = new Vector3(levelPlayerPoints[PlayerPrefs.GetInt("Levelup")].transform.position.x, levelPlayerPoints[PlayerPrefs.GetInt("Levelup")].transform.position.y, levelPlayerPoints[PlayerPrefs.GetInt("Levelup")].transform.position.z);

}

    // Update is called once per frame
    void Update()
    {
        // Reading PlayerPrefs each frame keeps both labels in step with any code that changes
        // "Cash".
        display_cash.text = PlayerPrefs.GetInt("Cash").ToString();
        display_cash1.text = PlayerPrefs.GetInt("Cash").ToString();
    }

    public void PlayerHealthStatus(int shot_hp)
    {
        player_heatlh -= shot_hp;
        // Health of 0 or less ends the game; with 100 health and hits of 25, death comes on the
        // fourth hit.
        if (player_heatlh <= 0)
        {
            // Shows menu 1, sets the "ShowAd" flag and sets timeScale to 0 so gameplay stops
            // behind the menu.
            loadMenu(1);
            PlayerPrefs.SetInt("ShowAd", 1);
            Time.timeScale = 0;
        }
    }

    /// <summary>
    /// There is no bounds check, so menu_index must be a valid index into Menues; the same holds
    /// for unLoadMenu.
    /// </summary>
    public void loadMenu(int menu_index)
    {
        Menues[menu_index].SetActive(true);
    }
    public void unLoadMenu(int menu_index)
    {
        Menues[menu_index].SetActive(false);
    }


    /// <summary>
    /// Adds the reported kills to total_enemy and checks the target for the level stored in
    /// "Levelup". Targets are matched with ==, so a level completes only on the call that makes the
    /// total equal its target. For example, on level 2 six calls of enemyCounter(1) complete it on
    /// the sixth, while a total that jumps from 5 to 7 never matches. Levels above 15 have no
    /// target.
    /// </summary>
    public void enemyCounter(int enemy)
    {
        total_enemy += enemy;

            if (PlayerPrefs.GetInt("Levelup") == 0 && total_enemy == 2)
            {
                
                // Every completing branch does the same three steps: it sets the ad flag, starts
                // the delayed completion menu and tries to raise the unlocked level.
                PlayerPrefs.SetInt("ShowAd", 1);
                StartCoroutine(loadLevelComplete());
                setLevelPreferances();
            }

            if (PlayerPrefs.GetInt("Levelup") == 1 && total_enemy == 2)
            {
               
                PlayerPrefs.SetInt("ShowAd", 1);
                StartCoroutine(loadLevelComplete());
                setLevelPreferances();
            }

            if (PlayerPrefs.GetInt("Levelup") == 2 && total_enemy == 6)
            {
                PlayerPrefs.SetInt("ShowAd", 1);
                StartCoroutine(loadLevelComplete());
                setLevelPreferances();
            }

            if (PlayerPrefs.GetInt("Levelup") == 3 && total_enemy == 10)
            {

                PlayerPrefs.SetInt("ShowAd", 1);
                StartCoroutine(loadLevelComplete());
                setLevelPreferances();
            }



            if (PlayerPrefs.GetInt("Levelup") == 4 && total_enemy == 12)
            {
                PlayerPrefs.SetInt("ShowAd", 1);
                StartCoroutine(loadLevelComplete());
                setLevelPreferances();
            }


            if (PlayerPrefs.GetInt("Levelup") == 5 && total_enemy == 15)
            {
                 PlayerPrefs.SetInt("ShowAd", 1);
                StartCoroutine(loadLevelComplete());
                setLevelPreferances();
            }
            if (PlayerPrefs.GetInt("Levelup") == 6 && total_enemy == 18)
        {
            PlayerPrefs.SetInt("ShowAd", 1);
            StartCoroutine(loadLevelComplete());
            setLevelPreferances();
        }

        if (PlayerPrefs.GetInt("Levelup") == 7 && total_enemy == 4)
        {
            PlayerPrefs.SetInt("ShowAd", 1);
            StartCoroutine(loadLevelComplete());
            setLevelPreferances();
        }


        if (PlayerPrefs.GetInt("Levelup") == 8 && total_enemy == 4)
        {
            PlayerPrefs.SetInt("ShowAd", 1);
            StartCoroutine(loadLevelComplete());
            setLevelPreferances();
        }



        if (PlayerPrefs.GetInt("Levelup") == 9 && total_enemy == 6)
        {
            PlayerPrefs.SetInt("ShowAd", 1);
            StartCoroutine(loadLevelComplete());
            setLevelPreferances();
        }


        if (PlayerPrefs.GetInt("Levelup") == 10 && total_enemy == 10)
        {
            PlayerPrefs.SetInt("ShowAd", 1);
            StartCoroutine(loadLevelComplete());
            setLevelPreferances();
        }



        if (PlayerPrefs.GetInt("Levelup") == 11 && total_enemy == 12)
        {
            PlayerPrefs.SetInt("ShowAd", 1);
            StartCoroutine(loadLevelComplete());
            setLevelPreferances();
        }



        if (PlayerPrefs.GetInt("Levelup") == 12 && total_enemy == 15)
        {
            PlayerPrefs.SetInt("ShowAd", 1);
            StartCoroutine(loadLevelComplete());
            setLevelPreferances();
        }


            if (PlayerPrefs.GetInt("Levelup") == 13 && total_enemy == 18)
            {
                PlayerPrefs.SetInt("ShowAd", 1);
                StartCoroutine(loadLevelComplete());
                setLevelPreferances();
            }



            if (PlayerPrefs.GetInt("Levelup") == 14 && total_enemy == 18)
        {
            PlayerPrefs.SetInt("ShowAd", 1);
            StartCoroutine(loadLevelComplete());
            setLevelPreferances();
        }

        if (PlayerPrefs.GetInt("Levelup") == 15 && total_enemy == 20)
        {
            PlayerPrefs.SetInt("ShowAd", 1);
            StartCoroutine(loadLevelComplete());
            setLevelPreferances();
        }
         }



    

    /// <summary>
    /// Button handler keyed by name. "Main" and "Retry" set timeScale back to 1 before loading
    /// build index 0 or 2, because timeScale is global and a 0 would carry into the loaded scene.
    /// Any other name does nothing.
    /// </summary>
    public void menuBtnManager(string btn_name)
    {
        switch (btn_name)
        {
            case "Main":
                Time.timeScale = 1;
                Application.LoadLevel(0);
                break;
            case "Retry":
                Time.timeScale = 1;
                Application.LoadLevel(2);

                break;

            // Resume hides both the resume parent and menu 0, undoing what btnPause showed.
            case "Resume":
                Time.timeScale = 1;
                resumeMenuparent.SetActive(false);
                unLoadMenu(0);
                Time.timeScale = 1;
                break;
        }
    }

    /// <summary>
    /// Stores "Pause" as 1, freezes time and shows menu 0; menuBtnManager("Resume") reverses the
    /// time and menu changes but does not touch the "Pause" key.
    /// </summary>
    public void btnPause()
    {
        PlayerPrefs.SetInt("Pause", 1);
        Time.timeScale = 0;
        loadMenu(0);
    }


    /// <summary>
    /// Raises the unlocked "Level" by one only when it is exactly two above the level just played.
    /// Example: "Level" 2 with "Levelup" 0 gives 2 - 0 = 2, so "Level" becomes 3; replaying level 0
    /// afterwards gives 3 - 0 = 3 and changes nothing.
    /// </summary>
    void setLevelPreferances()
    {
        if (PlayerPrefs.GetInt("Levelup") < PlayerPrefs.GetInt("Level") && PlayerPrefs.GetInt("Level") - PlayerPrefs.GetInt("Levelup") == 2)
        {
            PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
        }
    }


    /// <summary>
    /// WaitForSeconds counts scaled time, so this fires one second into play; it then shows the
    /// dialog button and sets timeScale to 0 until disappearDialog restores it.
    /// </summary>
    IEnumerator dialogDisplay()
    {
        yield return new WaitForSeconds(1);
        dialog_btn.SetActive(true);
        Time.timeScale = 0;
    }


    /// <summary>
    /// Closes the dialog box, shows the HUD, restores time and only now activates the current
    /// level's object from game_levels.
    /// </summary>
    public void disappearDialog()
    {

        dbox.SetActive(false);
        hud.SetActive(true);
        Time.timeScale = 1;
        game_levels[PlayerPrefs.GetInt("Levelup")].SetActive(true);
    }



    /// <summary>
    /// Waits one second before showing menu 2 and two more before freezing, so the game keeps
    /// running for those two seconds behind the completion menu. Both waits use scaled time and
    /// would not advance while timeScale is 0.
    /// </summary>
    IEnumerator loadLevelComplete()
    {
        yield return new WaitForSeconds(1);
        loadMenu(2);
        yield return new WaitForSeconds(2);
        Time.timeScale = 0;

    }
    
}
