// The start: plays the host for one run of the game as a player starts it. Main menu, Play, level 1,
// into Gameplay, then OK on the objective; every decision is the game's own.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandIn;

Host.Reset();
Scenes.Register();
Host.LoadScene("MainMenu");
Host.Frame();
Console.WriteLine($"> Main menu: main panel shown {Scenes.Menu.mainMenuPanel.activeSelf}, level selection shown {Scenes.Menu.LevelSelectionPanel.activeSelf}");

Scenes.Menu.Play();
Console.WriteLine($"> Play pressed: main panel shown {Scenes.Menu.mainMenuPanel.activeSelf}, level selection shown {Scenes.Menu.LevelSelectionPanel.activeSelf}");

Scenes.LevelSelect.LoadLevel(1);
Console.WriteLine($"> Level 1 picked: loading shown {Scenes.LevelSelect.loadingImage.activeSelf}");
Host.Frame();
Host.Frame();

var game = SchoolDoctorGameManager.instance;
Console.WriteLine($"> Scene: {SceneManager.GetActiveScene().name}");
Console.WriteLine($"> Objective shown {game.levelObjective.activeSelf}: \"{game.objectiveText.text}\"");
Console.WriteLine($"> Level root left: {string.Join(", ", game.Scenes.Where(level => level != null).Select(level => level.name))}");
Console.WriteLine($"> Time scale: {Time.timeScale}");

game.ObjectiveOK();
Host.Frame();
Console.WriteLine($"> OK pressed: time scale {Time.timeScale}, objective shown {game.levelObjective.activeSelf}");
