/*
 * Checks each game script against the engine classes through xUnit. The constructor resets the
 * shared static state (scene list, prefs, time scale) and captures console output before each
 * test. Each test then builds scenes with Scenes, advances game time with Engine.Frame or
 * Scenes.Play, and asserts on active flags, prefs, the active build index and printed lines. Timed
 * waits are checked by stepping just short of their end and then just past it. URLs, ads, quits
 * and sounds are checked through printed lines, because the engine classes only print them.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Engine state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test reads only its own output.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        SceneManager.scenesInBuild = Scenes.BuildOrder;
        // Loading destroys the objects the last test built and empties the scene list, so frames
        // run only this test's scripts.
        SceneManager.LoadScene(0);
        PlayerPrefs.DeleteAll();
        // A test can end paused at time scale 0, which would freeze deltaTime and every coroutine
        // wait in the next test.
        Time.timeScale = 1;
        Console.SetOut(output);
    }

    /// <summary>
    /// Empty entries are dropped so the final newline adds no blank line.
    /// </summary>
    string[] Lines() => output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);

    int Scene() => SceneManager.GetActiveScene().buildIndex;

    [Fact]
    public void MainMenuSavesTheFirstLevelAndAnswersItsButtons()
    {
        var menu = Scenes.MainMenu();
        Engine.Frame(0.1f);
        // With no saved Level, GetInt gives 0 and Start is expected to save 2. The second menu
        // then shows that a saved 5 is kept.
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        PlayerPrefs.SetInt("Level", 5);
        Scenes.MainMenu();
        Engine.Frame(0.1f);
        Assert.Equal(5, PlayerPrefs.GetInt("Level"));

        menu.Btn_Controll("More");
        menu.Btn_Controll("Review");
        menu.Btn_Controll("exit");
        // One line per button in call order: the two URLs, then the quit.
        Assert.Equal(new[] { "Open URL: https://store.example/apps/developer?id=Example+Studio", "Open URL: https://store.example/apps/details?id=com.example.herogame", "Application quit" }, Lines());
        menu.Btn_Controll("Play");
        Assert.Equal(2, Scene());
    }

    [Fact]
    public void LevelSelectOpensLevelsBelowTheSavedOne()
    {
        PlayerPrefs.SetInt("Level", 3);
        var buttons = Scenes.LevelSelect();
        Engine.Frame(0.1f);
        // With Level 3 saved, buttons 0 to 2 open and button 3 stays locked.
        Assert.Equal(new[] { true, true, true, false }, buttons.Select(b => b.GetComponent<Button>().interactable));

        buttons[2].BtnControl(2);
        Assert.True(buttons[2].loadingPanel.activeSelf);
        // The chosen button's index becomes Levelup, which sets how many per-level objects Scenes
        // builds.
        Assert.Equal(2, PlayerPrefs.GetInt("Levelup"));
        buttons[2].backtomain();
        Assert.Equal(1, Scene());
    }

    [Fact]
    public void LoadingScreenLoadsTheGameplayAfterItsDelay()
    {
        var panel = Scenes.LevelSelect()[0].loadingPanel;
        panel.SetActive(true);
        // After 2.9 s the scene is still 0, the one the constructor loaded. The extra 0.5 s
        // crosses the loading delay.
        Scenes.Play(2.9f);
        Assert.Equal(0, Scene());
        Scenes.Play(0.5f);
        Assert.Equal("Gameplay 1", SceneManager.GetActiveScene().name);
        // Once the load is done, progress reads 1 and the bar shows it.
        Assert.Equal(1, panel.GetComponent<Slider>().value);
    }

    [Fact]
    public void EnemyLevelStartsWithItsPointDialogAndCash()
    {
        PlayerPrefs.SetInt("Levelup", 1);
        PlayerPrefs.SetInt("btn_switch", 1);
        PlayerPrefs.SetInt("Cash", 250);
        var level = Scenes.EnemyLevel();
        Engine.Frame(0.1f);
        // Levelup 1 places the player at point 1, which is (1, 0, 15).
        Assert.Equal(level.levelPlayerPoints[1].transform.position, level.player.transform.position);
        Assert.True(level.switch_btn.activeSelf);
        Assert.False(level.hud.activeSelf);
        Assert.Equal(new[] { "250", "250" }, new[] { level.display_cash.text, level.display_cash1.text });

        Scenes.Play(1);
        Assert.True(level.dialog_btn.activeSelf);
        // After 1 s the dialog button shows and the game is paused at time scale 0.
        Assert.Equal(0, Time.timeScale);
        level.disappearDialog();
        Assert.False(level.dbox.activeSelf);
        Assert.True(level.hud.activeSelf);
        // Only the level object at index Levelup is shown.
        Assert.Equal(new[] { false, true }, level.game_levels.Select(l => l.activeSelf));
        Assert.Equal(1, Time.timeScale);

        PlayerPrefs.SetInt("btn_switch", 0);
        // The earlier level's objects stay in the scene list and keep running, but only the new
        // one is checked.
        var other = Scenes.EnemyLevel();
        Engine.Frame(0.1f);
        Assert.False(other.switch_btn.activeSelf);
    }

    [Fact]
    public void EnemyLevelEndsOnItsTargetOrOnDeathAndAnswersItsMenus()
    {
        PlayerPrefs.SetInt("Level", 4);
        PlayerPrefs.SetInt("Levelup", 2);
        var level = Scenes.EnemyLevel();
        Scenes.Play(1.1f);
        level.disappearDialog();
        // With Levelup 2, five kills do not complete the level. The sixth does.
        for (int kill = 1; kill < 6; kill++)
        {
            level.enemyCounter(1);
        }
        Scenes.Play(1.5f);
        Assert.False(level.Menues[2].activeSelf);
        level.enemyCounter(1);
        // Level rises from 4 to 5 at the kill itself, but the complete menu waits 1 s: it is still
        // hidden at 0.9 s and shown at 1.0 s.
        Assert.Equal(5, PlayerPrefs.GetInt("Level"));
        Scenes.Play(0.9f);
        Assert.False(level.Menues[2].activeSelf);
        Scenes.Play(0.1f);
        Assert.True(level.Menues[2].activeSelf);

        // Reset so the death checks below do not depend on the time scale the completion left.
        Time.timeScale = 1;
        var other = Scenes.EnemyLevel();
        // Three hits of 25 leave the player alive. The fourth, 100 in total, opens the game over
        // menu and pauses.
        for (int hit = 1; hit < 4; hit++)
        {
            other.PlayerHealthStatus(25);
        }
        Assert.False(other.Menues[1].activeSelf);
        other.PlayerHealthStatus(25);
        Assert.True(other.Menues[1].activeSelf);
        Assert.Equal(0, Time.timeScale);

        Time.timeScale = 1;
        other.btnPause();
        Assert.True(other.Menues[0].activeSelf);
        Assert.Equal(0, Time.timeScale);
        other.menuBtnManager("Resume");
        Assert.False(other.Menues[0].activeSelf);
        Assert.False(other.resumeMenuparent.activeSelf);
        Assert.Equal(1, Time.timeScale);
        // Retry is expected to load build index 2, and Main index 0.
        other.menuBtnManager("Retry");
        Assert.Equal(2, Scene());
        other.menuBtnManager("Main");
        Assert.Equal(0, Scene());
    }

    [Fact]
    public void PassengerLevelRunsFromStartToTheCompleteMenu()
    {
        PlayerPrefs.SetInt("Level", 2);
        var (game, _) = Scenes.Gameplay1();
        Engine.Frame(0.1f);
        var timer = GameObject.FindGameObjectWithTag("timer");
        Assert.Equal(game.player_transform[0].transform.position, game.playerObject.transform.position);
        Assert.True(game.Levels[0].activeSelf && game.Destination_1[0].activeSelf);
        Assert.False(game.Destinaltion_2[0].activeSelf);
        // The timer text stays disabled until the starting dialog is answered with "ok".
        Assert.False(timer.GetComponent<Text>().enabled);
        game.Btn_control("ok");
        Assert.True(timer.GetComponent<Text>().enabled);
        Assert.False(game.startingDialog.activeSelf);

        var character = game.playerObject.GetComponent<LevelManager>().Character;
        // The character is hidden by hand so the test can see it come back.
        character.SetActive(false);
        var first = game.Destination_1[0];
        game.playerObject.SendMessage("OnTriggerEnter", first.GetComponent<Collider>());
        Assert.True(game.Destinaltion_2[0].activeSelf);
        // The reached destination is destroyed, so it converts to false.
        Assert.False(first);
        Assert.False(game.Character_passenger[0].activeSelf);
        // The character returns between 0.4 s and 0.5 s after the first destination.
        Scenes.Play(0.4f);
        Assert.False(character.activeSelf);
        Scenes.Play(0.1f);
        Assert.True(character.activeSelf);

        // Reached with 1.5 s left on the countdown, less than the 3 s wait.
        Engine.Frame(58);
        // The final destination hides the character and the timer and shows the dancing character.
        game.playerObject.SendMessage("OnTriggerEnter", game.Destinaltion_2[0].GetComponent<Collider>());
        Assert.False(character.activeSelf || timer.activeSelf);
        Assert.True(game.Dancing_Character[0].activeSelf);
        // The complete menu waits 3 s: it is still hidden at 2.9 s and shown at 3.0 s.
        Scenes.Play(2.9f);
        Assert.False(game.Menus[2].activeSelf);
        Scenes.Play(0.1f);
        Assert.True(game.Menus[2].activeSelf);
        Assert.False(game.GameoverDialogue.activeSelf);
        Assert.Contains("AdMob interstitial asked for", Lines());
        // Level goes from 2 to 3 because level 0, played here, is the newest open level.
        Assert.Equal(3, PlayerPrefs.GetInt("Level"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void TimerCountsDownToZeroOnceAndKillsCompleteOnTheTarget()
    {
        PlayerPrefs.SetInt("Levelup", 1);
        var (game, _) = Scenes.Gameplay1();
        // This frame runs Start before "ok", and the 9 frames after it add 4.5 s.
        Engine.Frame(0.5f);
        game.Btn_control("ok");
        for (int frame = 0; frame < 9; frame++)
        {
            Engine.Frame(0.5f);
        }
        Assert.Equal("1:15:50", game.LableText.text);
        // One 80 s frame runs the countdown past zero. The text stops at zeros, and the single
        // AdMob line shows that game over asked for an ad only once across two frames.
        Engine.Frame(80);
        Time.timeScale = 1;
        Engine.Frame(1);
        Assert.Equal("0:00:00", game.LableText.text);
        Assert.True(game.GameoverDialogue.activeSelf);
        Assert.Single(Lines(), "AdMob interstitial asked for");

        PlayerPrefs.SetInt("Levelup", 2);
        var (kills, _) = Scenes.Gameplay1();
        // With Levelup 2 the second enemy_ call completes the level.
        kills.enemy_();
        Assert.False(kills.Menus[2].activeSelf);
        kills.enemy_();
        Assert.True(kills.Menus[2].activeSelf);
    }

    [Fact]
    public void PassengerLevelMenusPauseResumeAndLoadScenes()
    {
        // Loading 4 first shows that Retry stays on the same scene.
        SceneManager.LoadScene(4);
        var (game, _) = Scenes.Gameplay1();
        Engine.Frame(0.1f);
        game.Btn_Pause();
        Assert.Contains("Unity Ads interstitial asked for", Lines());
        Assert.True(game.Menus[0].activeSelf);
        Assert.Equal(0, Time.timeScale);
        game.Btn_control("Resume");
        Assert.False(game.Menus[0].activeSelf);
        Assert.True(game.Ui_Control.activeSelf);
        Assert.Equal(1, Time.timeScale);

        game.Btn_control("Retry");
        Assert.Equal(4, Scene());
        game.Btn_control("Next");
        // Next raises Levelup from 0 to 1 and loads build index 3.
        Assert.Equal(1, PlayerPrefs.GetInt("Levelup"));
        Assert.Equal(3, Scene());
        game.Btn_control("Main");
        Assert.Equal(1, Scene());
    }

    [Fact]
    public void HintIsTypedALetterATenthOfASecondWhileTimeRuns()
    {
        var hint = Scenes.Hint();
        Engine.Frame(0.1f);
        // After the start frame, each 0.1 s types one letter: four frames give "Find".
        Scenes.Play(0.3f);
        Assert.Equal("Find", hint.msg_text.text);
        // At time scale 0, deltaTime is 0, so the typing wait never runs down and the text does
        // not change.
        Time.timeScale = 0;
        Scenes.Play(1);
        Assert.Equal("Find", hint.msg_text.text);
        Time.timeScale = 1;
        Scenes.Play(0.1f);
        Assert.Equal("Find ", hint.msg_text.text);
        Assert.Single(Lines(), "Sound played once on Hint");
    }

    [Fact]
    public void SpinnerTurnsFiftyDegreesASecondWhileTimeRuns()
    {
        var spinner = Scenes.Pickup();
        Scenes.Play(1);
        // 10 frames of 0.1 s at 50° per second give 50°, checked to 3 decimal places. At scale 0
        // the angle holds.
        Assert.Equal(50, spinner.transform.eulerAngles.y, 3);
        Time.timeScale = 0;
        Scenes.Play(1);
        Assert.Equal(50, spinner.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void BothManagersUnlockTheNextLevelOnlyFromTheNewestOne()
    {
        // Each case is (Level, Levelup, expected Level). Only playing the newest open level
        // unlocks the next: Level 2 with Levelup 0 becomes 3, Level 3 with Levelup 1 becomes 4,
        // and Level 4 with Levelup 1 stays 4.
        foreach (var (level, levelup, unlocked) in new[] { (2, 0, 3), (3, 1, 4), (4, 1, 4) })
        {
            PlayerPrefs.SetInt("Level", level);
            PlayerPrefs.SetInt("Levelup", levelup);
            Scenes.Gameplay1().game.Objective_Complete(1);
            Assert.Equal(unlocked, PlayerPrefs.GetInt("Level"));
            // The saved Level is restored so the enemy manager meets the same case.
            PlayerPrefs.SetInt("Level", level);
            Scenes.EnemyLevel().enemyCounter(2);
            Assert.Equal(unlocked, PlayerPrefs.GetInt("Level"));
        }
    }
}
