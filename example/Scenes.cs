// Builds each scene's objects as the Unity scene holds them: plain GameObjects with the game's
// components and their public fields wired. There is no art.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Position is the build index: 1 is "Main menu", 2 "Level select", 3 "Enemy levels" and 4
    /// "Gameplay 1". Expect checks these numbers, and a load by name finds them here.
    /// </summary>
    public static readonly string[] BuildOrder = { "Splash", "Main menu", "Level select", "Enemy levels", "Gameplay 1" };

    public static GameObject Make(string name, bool active = true, string tag = "Untagged")
    {
        // The GameObject constructor adds the object to the current scene list, so every object
        // made here runs in Engine.Frame and is destroyed by the next LoadScene.
        var go = new GameObject(name) { tag = tag };
        go.SetActive(active);
        return go;
    }

    // Plays the given seconds in frames of 0.1 s.
    public static void Play(float seconds)
    {
        // Rounding fixes the frame count even when the float product is not exact. For example,
        // 2.9 gives 29 frames and 1.5 gives 15.
        for (int i = 0; i < Math.Round(seconds * 10); i++)
        {
            Engine.Frame(0.1f);
        }
    }

    public static void Expect(int buildIndex)
    {
        // Throws at the first wrong scene, so a run stops where a button press loaded something
        // else.
        if (SceneManager.GetActiveScene().buildIndex != buildIndex)
        {
            throw new InvalidOperationException($"scene {buildIndex} was not loaded");
        }
    }

    // One object for each level up to the saved "Levelup".
    static GameObject[] PerLevel(string name, bool active, string tag = "Untagged") =>
        Enumerable.Range(0, PlayerPrefs.GetInt("Levelup") + 1).Select(i => Make(name + " " + i, active, tag)).ToArray();

    static GameObject[] Points(string name) =>
        PerLevel(name, true).Select((p, i) => { p.transform.position = new Vector3(i, 0, 10 * i + 5); return p; }).ToArray();

    /// <summary>
    /// Index order matters: 0 is pause, 1 is game over and 2 is complete, and callers read Menus[2]
    /// to see a completed level. All three start hidden.
    /// </summary>
    static GameObject[] Menus() => new[] { Make("Pause menu", false), Make("Game over menu", false), Make("Complete menu", false) };

    public static Main_menu MainMenu() => Make("Main menu").AddComponent<Main_menu>();

    public static Levelcom[] LevelSelect()
    {
        // All four buttons share this one panel. It stays inactive until a button shows it,
        // because frames skip inactive objects and would not run its LoadingScreen.
        var panel = Make("Loading panel", false);
        panel.AddComponent<LoadingScreen>().missionLoadingProgressBar = panel.AddComponent<Slider>();
        // Each button is named by its index, "0" to "3", and carries its own Button that the level
        // script can lock.
        return Enumerable.Range(0, 4).Select(i =>
        {
            var button = Make(i.ToString());
            button.AddComponent<Button>();
            var level = button.AddComponent<Levelcom>();
            level.loadingPanel = panel;
            return level;
        }).ToArray();
    }

    public static TextTyper Hint()
    {
        var hint = Make("Hint");
        // The AudioSource sits on the typer's object, so its sound is reported under the name
        // "Hint".
        hint.AddComponent<AudioSource>();
        var typer = hint.AddComponent<TextTyper>();
        typer.msg_text = hint.AddComponent<Text>();
        return typer;
    }

    public static Rotate Pickup() => Make("Pickup").AddComponent<Rotate>();

    // The passenger level: the manager, the player with its character, the hint and a pickup.
    public static (gameManger game, TextTyper hint) Gameplay1()
    {
        var game = Make("Game manager").AddComponent<gameManger>();
        game.Menus = Menus();
        game.player_transform = Points("Spawn point");
        game.Levels = PerLevel("Level", false);
        game.Destination_1 = PerLevel("First destination", false, "First_Destination");
        game.Destinaltion_2 = PerLevel("Final destination", false, "Final_Destination");
        // Only destinations get colliders: the collider is what is passed to the player's
        // OnTriggerEnter to mark which destination was reached.
        foreach (var destination in game.Destination_1.Concat(game.Destinaltion_2))
        {
            destination.AddComponent<Collider>();
        }
        game.Character_passenger = PerLevel("Passenger", true);
        game.Dancing_Character = PerLevel("Dancing character", false);
        game.Ui_Control = Make("Controls");
        game.startingDialog = Make("Starting dialog");
        game.GameoverDialogue = Make("Game over dialog", false);
        // The "timer" tag lets callers find this object with FindGameObjectWithTag while it is
        // active.
        game.LableText = Make("Timer", true, "timer").AddComponent<Text>();
        game.playerObject = Make("Player");
        // LevelManager sits on the player object so that SendMessage on playerObject reaches it.
        // Its levelcomplete field points back to the manager.
        var player = game.playerObject.AddComponent<LevelManager>();
        player.levelcomplete = game;
        player.Character = Make("Character");
        // The pickup is not returned, but it still turns every frame because it is in the scene
        // list.
        Pickup();
        return (game, Hint());
    }

    // An enemy-kill level.
    public static GameManager EnemyLevel()
    {
        var game = Make("Game manager").AddComponent<GameManager>();
        game.Menues = Menus();
        game.resumeMenuparent = Make("Resume menu");
        game.dbox = Make("Dialog box");
        game.hud = Make("HUD");
        game.dtext = Make("Dialog text").AddComponent<Text>();
        game.dialog_btn = Make("Dialog button");
        game.switch_btn = Make("Switch button");
        game.display_cash = Make("Cash").AddComponent<Text>();
        game.display_cash1 = Make("Cash 1").AddComponent<Text>();
        game.player = Make("Player");
        game.levelPlayerPoints = Points("Player point");
        game.game_levels = PerLevel("Level", false);
        return game;
    }
}
