// Drives the example's scenes as a player would: a clean start, a scene load, presses.
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	public static void Load(string scene)
	{
		Scenes.Register();
		Engine.Load(scene);
		Engine.Frame();
	}

	public static void Fresh()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Application.hasQuit = false;
		Input.held.Clear();
	}

	public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

	// A press, then frames for the given seconds (a requested scene loads in the first).
	public static void Press(Action click, float seconds = 0.1f)
	{
		click();
		Engine.Run(seconds);
	}

	// A level as the game reaches it, from the garage (which starts the ads); ok presses both
	// handlers of the objective's OK.
	public static GameplayScript Level(int level = 1, int bus = 1, int mode = 1, bool ok = true)
	{
		Fresh();
		Load("BusSelection");
		PlayerPrefs.SetInt("ModeSelection", mode);
		PlayerPrefs.SetInt("CurrentLevel" + mode, level);
		PlayerPrefs.SetInt("SelectedBus", bus);
		Load("MODE " + mode);
		var game = Find<GameplayScript>();
		if (ok)
		{
			Find<ObjectiveDialogScript>().OkButtonClicked();
			game.ShowGameButtons();
		}
		return game;
	}
}
