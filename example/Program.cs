// The start: loads the garage and plays as a player would, pressing the buttons the scenes wire
// up and printing what each screen shows. PlayerPrefs carry over to the next run.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

	static void Show(string what)
	{
		Console.WriteLine("== " + Application.loadedLevelName + ": " + what);
		foreach (var g in Scenes.screen.Where(g => g.activeInHierarchy))
		{
			var text = g.GetComponent<Text>();
			var image = g.GetComponent<Image>();
			Console.WriteLine("   " + g.name + (text ? " \"" + text.text + "\"" : "") + (image && !image.enabled ? " (off)" : ""));
		}
	}

	// A button press, then the frame in which a requested scene loads.
	static void Press(Action click, float seconds = 0.5f)
	{
		click();
		Engine.Run(seconds);
	}

	public static void Main()
	{
		Scenes.Register();
		Engine.Load("BusSelection");
		Engine.Run(1.5f);
		Show("the garage");

		var garage = Find<HorizontalScrollSnapTest>();
		Press(garage.RightButtonDown);
		Show("the next vehicle");
		Press(garage.UnlockedButtonClicked);
		Show("trying to buy it");
		Press(garage.BuyDialog.activeSelf ? garage.NoButtonClickedBuyDialog : garage.OkButtonNotEnoughCash);
		Press(garage.LeftButtonDown);
		Show("back to vehicle 1");

		Press(garage.playButtonClicked);
		Show("modes");
		Press(Find<ModeSelectionHandlerScript>().easymodeButtonClicked);
		Show("levels of the easy mode");
		Press(() => Find<LevelSelectionScript>().LevelButtonClicked(0));
		PlayLevel();

		Press(Find<GameCompleteScript>().NextButtonClicked);
		Engine.Run(0.5f);
		Press(Find<ObjectiveDialogScript>().OkButtonClicked, 0);
		Press(Find<GameplayScript>().ShowGameButtons, 3);
		Press(Find<PauseMenuScript>().PauseButtonClicked);
		Show("paused");
		Press(Find<PauseMenuScript>().ResumeButtonClicked, 61);
		Show("out of time");
		Press(Find<GameFailScript>().HomeButtonClicked, 1.5f);
		Show("back in the garage");
		Press(Find<HorizontalScrollSnapTest>().QuitButtonClicked);
		Show("quitting");
		Find<HorizontalScrollSnapTest>().QuitConfirm();
	}

	static void PlayLevel()
	{
		Engine.Run(0.5f);
		Show("the level's objective");
		// The OK button has two handlers: the objective's and the game buttons'.
		Press(Find<ObjectiveDialogScript>().OkButtonClicked, 0);
		Press(Find<GameplayScript>().ShowGameButtons, 2);
		Show("driving");
		var vehicle = Find<EVP.VehicleController>();
		Console.WriteLine("   vehicle " + vehicle.gameObject.name + " at " + vehicle.transform.position);
		Press(() => Find<ParkingPositionScript>().gameObject.SendMessage("OnTriggerEnter", vehicle.GetComponent<Collider>()), 1);
		Show("parking");
		Engine.Run(10);
		Show("level complete");
		Console.WriteLine("   coins now " + PlayerPrefs.GetInt("UserCash"));
	}
}
