// Does the engine's part: builds each scene, plays frames and presses the buttons a player
// presses, through one play of the game.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Scene names must be set before any load, because loading by name looks the build index up in
// this array, and Expect compares build indices.
SceneManager.scenesInBuild = Scenes.BuildOrder;
// Loading clears the previous scene's objects, so each scene is loaded before its objects are
// built and not after.
SceneManager.LoadScene(1);
var menu = Scenes.MainMenu();
// The first frame runs Awake and Start on the new components, so the saved level is only read
// after it.
Engine.Frame(0.1f);
Console.WriteLine($"Main menu. Level: {PlayerPrefs.GetInt("Level")}");
menu.Btn_Controll("Play");

Scenes.Expect(2);
var buttons = Scenes.LevelSelect();
Engine.Frame(0.1f);
foreach (var button in buttons)
{
    Console.WriteLine($"Level button {button.name}: {(button.GetComponent<Button>().interactable ? "open" : "locked")}");
}
buttons[0].BtnControl(0);
var bar = buttons[0].loadingPanel.GetComponent<Slider>();
// Polls in half-second frames until the loading screen switches to the gameplay scene by name.
while (SceneManager.GetActiveScene().name != "Gameplay 1")
{
    Engine.Frame(0.5f);
    Console.WriteLine($"Loading bar: {bar.value}");
}

var (game, hint) = Scenes.Gameplay1();
Engine.Frame(0.1f);
game.Btn_control("ok");
Scenes.Play(2);
Console.WriteLine($"Timer: {game.LableText.text}");
Console.WriteLine($"Hint: {hint.msg_text.text}");
// SendMessage calls the player's private OnTriggerEnter by reflection with the destination's
// collider, in place of a physics contact.
game.playerObject.SendMessage("OnTriggerEnter", game.Destination_1[0].GetComponent<Collider>());
Scenes.Play(1);
game.playerObject.SendMessage("OnTriggerEnter", game.Destinaltion_2[0].GetComponent<Collider>());
Scenes.Play(4);
Console.WriteLine($"Complete menu shows: {game.Menus[2].activeSelf}. Level: {PlayerPrefs.GetInt("Level")}");
game.Btn_control("Next");

Scenes.Expect(3);
var level = Scenes.EnemyLevel();
Scenes.Play(1.5f);
Console.WriteLine($"Dialog button shows: {level.dialog_btn.activeSelf}, time scale {Time.timeScale}");
level.disappearDialog();
level.PlayerHealthStatus(25);
// Level 1 is won on the second kill.
level.enemyCounter(1);
level.enemyCounter(1);
Scenes.Play(1.5f);
Console.WriteLine($"Complete menu shows: {level.Menues[2].activeSelf}. Level: {PlayerPrefs.GetInt("Level")}, Levelup: {PlayerPrefs.GetInt("Levelup")}");
