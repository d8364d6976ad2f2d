// The scenes the game loads, built as the editor's scene files would hold them: the objects,
// components and field values the scripts use and look up. Plain placeholders, no art.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	// The loaded scene's on-screen elements, in the order the screen lists them.
	public static readonly List<GameObject> screen = new List<GameObject>();
	static bool registered;

	public static void Register()
	{
		if (registered) return;
		registered = true;
		Engine.Register("BusSelection", Garage);
		Engine.Register("ModeSelection", ModeSelection);
		Engine.Register("LevelSelection", LevelSelection);
		for (int mode = 1; mode <= 3; mode++) Engine.Register("MODE " + mode, Level);
	}

	static GameObject Make(string name, Transform parent = null, bool active = true, bool ui = false)
	{
		var g = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		g.transform.parent = parent;
		g.SetActive(active);
		return g;
	}

	// A screen element: listed by the example when it shows, with its text if it has one.
	static GameObject Ui(string name, bool active = true, Transform parent = null)
	{
		var g = Make(name, parent, active, true);
		screen.Add(g);
		return g;
	}

	static Text Label(string name) => Ui(name).AddComponent<Text>();

	static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new() =>
		Make(name, parent, active).AddComponent<T>();

	static Image Loading()
	{
		var image = Ui("Loading").AddComponent<Image>();
		image.enabled = false;
		return image;
	}

	static void Garage()
	{
		screen.Clear();
		var canvas = Make("Canvas", null, true, true).transform;
		var snap = Add<HorizontalScrollSnapTest>("ScrollSnap");
		snap.panel = (RectTransform)Make("Panel", canvas, true, true).transform;
		snap.center = (RectTransform)Make("Center", canvas, true, true).transform;
		snap.btn = Enumerable.Range(0, 10).Select(i =>
		{
			var b = Make("Button" + (i + 1), snap.panel, true, true);
			((RectTransform)b.transform).anchoredPosition = new Vector2(300 * i, 0);
			return b.AddComponent<Image>();
		}).ToArray();
		snap.Buses = Enumerable.Range(1, 10).Select(i => Add<BusRotation>("Bus" + i, null, false).gameObject).ToArray();
		snap.busPrices = new[] { 1500, 2500, 4000, 5000, 6500, 8000, 10000, 12000, 15000 };
		snap.carsName = Label("CarName");
		snap.usercash = Label("Coins");
		snap.LevelCompletedText = Label("LevelsDone");
		snap.Locked = Ui("locked");
		snap.demoCoin = Ui("coinImage");
		snap.BusPriceText = Label("BusPrice");
		snap.ownedImage = Ui("owned");
		snap.selectButton = Ui("play");
		snap.unlockAll = Ui("UnlockAll");
		snap.watchVideoButton = Ui("WatchVideo");
		snap.watchVideoButtonMain = Ui("WatchVideoMain");
		snap.BuyDialog = Ui("BuyDialog", false);
		snap.NotEnoughCashDialog = Ui("NotEnoughCashDialog", false);
		snap.ExitDialogue = Ui("ExitDialog", false);
		snap.anim = Add<Animator>("Camera");
		var music = Add<SettingButtonsScript>("Settings");
		music.musicOn = Ui("MusicOn");
		music.musicoff = Ui("MusicOff");
		Loading();
	}

	static void ModeSelection()
	{
		screen.Clear();
		var modes = Add<ModeSelectionHandlerScript>("ModeSelection");
		modes.usercashText = Label("Coins");
		modes.levelText = Label("LevelsDone");
	}

	static void LevelSelection()
	{
		screen.Clear();
		Add<LevelSelectionScript>("LevelSelection").locks = Enumerable.Range(1, 10).Select(i => Ui("Lock" + i)).ToArray();
		Loading();
		Add<AudioSource>("buttonclick");
	}

	static void Level()
	{
		screen.Clear();
		var game = Add<GameplayScript>("GameManager");
		game.LevelTime = 60;
		game.leveltext = Label("LevelText");
		game.TimeText = Label("Clock");
		game.GameButtons = new[] { Ui("LeftButton"), Ui("RightButton"), Ui("Steering") };
		game.compimg = Ui("CompleteImage", false);
		game.failimg = Ui("FailImage", false);
		game.pleasewaitimage = Ui("PleaseWait", false);
		game.GameCompleteDialog = Ui("GameCompleteDialog", false);
		game.GameCompleteDialog.AddComponent<GameCompleteScript>();
		game.RewardText = Ui("Reward", true, game.GameCompleteDialog.transform).AddComponent<Text>();
		game.GameFailDialog = Ui("GameFailDialog", false);
		game.GameFailDialog.AddComponent<GameFailScript>();

		var lights = Make("Lights").transform;
		for (int i = 1; i <= 3; i++) Make("Light" + i, lights);
		game.vehicles = Make("vehicles");
		for (int i = 1; i <= 10; i++)
		{
			var vehicle = Make("Vehicle" + i, game.vehicles.transform, false);
			vehicle.tag = "Player";
			vehicle.AddComponent<EVP.VehicleController>();
			vehicle.AddComponent<Rigidbody>();
			vehicle.AddComponent<Collider>();
			Make("CoM", vehicle.transform);
			var brakes = vehicle.AddComponent<LightsHandler>();
			brakes.leftLight = Make("BrakeLeft", vehicle.transform, false);
			brakes.rightLight = Make("BrakeRight", vehicle.transform, false);
		}
		game.LevelParent = Make("LevelParent");
		for (int i = 0; i < 10; i++)
		{
			var level = Make("Level" + (i + 1), game.LevelParent.transform).transform;
			Make("Spawn", level).transform.position = new Vector3(100 * i, 0, 0);
			Make("Spot", level).transform.position = new Vector3(100 * i, 0, 40);
		}
		game.parkingpoint = Make("ParkingPoint");
		var parking = game.parkingpoint.AddComponent<ParkingPositionScript>();
		for (int i = 1; i <= 3; i++) Make("Marker" + i, game.parkingpoint.transform);
		parking.parkingImage = Ui("ParkingFill", false).AddComponent<Image>();
		parking.parkingImage.fillAmount = 0;

		Add<ObjectiveDialogScript>("Objective").ObjectiveDialog = Ui("ObjectiveDialog");
		var pause = Add<PauseMenuScript>("PauseMenu");
		pause.PauseDialog = Ui("PauseDialog", false);
		pause.buttonsTick = Ui("ButtonsTick", true, pause.PauseDialog.transform);
		pause.steeringTick = Ui("SteeringTick", true, pause.PauseDialog.transform);
		pause.tiltcheck = Ui("TiltTick", true, pause.PauseDialog.transform);
		pause.LeftButton = game.GameButtons[0];
		pause.RightButton = game.GameButtons[1];
		pause.Steering = game.GameButtons[2];
		Add<EVP.VehicleCameraController>("Main Camera");

		var points = Make("points").transform;
		for (int i = 1; i <= 3; i++)
		{
			var cube = Make("Checkpoint" + i, points, i == 1);
			cube.tag = "cube";
			cube.AddComponent<Collider>();
		}
		var guide = Add<SmootthhLook>("Guide");
		guide.gameObject.AddComponent<Rigidbody>();
		guide.target = points.GetChild(0);
		guide.gameObject.AddComponent<aiscript>();

		var barrier = Add<OpenBarrier>("Barrier");
		barrier.phatak1 = Add<Animator>("Gate1", barrier.transform);
		barrier.phatak2 = Add<Animator>("Gate2", barrier.transform);
		barrier.phatak1.enabled = barrier.phatak2.enabled = false;
		barrier.trainSound = Add<AudioSource>("Train", barrier.transform);

		var water = Add<WaterBase>("Water");
		water.sharedMaterial = new Material();
		water.gameObject.AddComponent<GerstnerDisplace>();
		var sun = Make("Sun").transform;
		sun.Rotate(50, -30, 0);
		water.gameObject.AddComponent<SpecularLighting>().specularLight = sun;

		Add<GoogleMobileAdsDemoScript>("AdMob");
		Add<AudioSource>("buttonclick");
	}
}
