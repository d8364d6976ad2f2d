/*
 * Gameplay scenes are checked through the Play helpers. Level clears saved data, passes through
 * the garage and opens a level with a chosen level, vehicle and mode. Engine.Run advances
 * simulated seconds, and assertions read scene objects, PlayerPrefs and static ad counters.
 * PlayerPrefs, Time.timeScale and the counters outlive a single test, so prefs are written only
 * after Level, which deletes them. Counters are read before an action and compared as a
 * difference.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static Play;

public class LevelTests
{
	/// <summary>
	/// Active flags of the game buttons in scene order; the control theory reads them as left,
	/// right and steering.
	/// </summary>
	static bool[] Shown(GameplayScript game) => game.GameButtons.Select(b => b.activeSelf).ToArray();

	/// <summary>
	/// Sends the trigger callback straight to the parking zone with the vehicle's collider, so
	/// entering needs no physics contact; pass "OnTriggerExit" to leave instead.
	/// </summary>
	static void Enter(string message = "OnTriggerEnter") =>
		Find<ParkingPositionScript>().gameObject.SendMessage(message, Find<EVP.VehicleController>().GetComponent<Collider>());

	[Fact]
	public void LevelStartsWithTheChosenVehicleAtItsSpawn()
	{
		// Level 4 with vehicle 3 in mode 2, and the objective dialog left open so the clock has
		// not started.
		var game = Level(4, 3, 2, false);
		Assert.Equal("Level 4", game.leveltext.text);
		// Of the first ten vehicle slots, only the one named for vehicle 3 is active.
		Assert.Equal(new[] { "Vehicle3" }, Enumerable.Range(0, 10).Select(i => game.vehicles.transform.GetChild(i).gameObject).Where(v => v.activeSelf).Select(v => v.name));
		// Positions are compared as formatted text, so the check is on printed coordinates rather
		// than exact float equality.
		Assert.Equal(new Vector3(300, 0, 0).ToString(), Find<EVP.VehicleController>().transform.position.ToString());
		Assert.Equal(new Vector3(300, 0, 40).ToString(), game.parkingpoint.transform.position.ToString());
		Assert.Equal(new[] { false, false, false }, Shown(game));
		// With the objective still open, a second of play leaves the clock text empty.
		Engine.Run(1);
		Assert.Equal("", game.TimeText.text);

		// The same two calls Level makes when ok is true.
		Find<ObjectiveDialogScript>().OkButtonClicked();
		game.ShowGameButtons();
		Assert.Equal(3, GameObject.Find("Main Camera").GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.rotationDamping);
		Assert.False(Find<ObjectiveDialogScript>().ObjectiveDialog.activeSelf);
		Engine.Run(1.5f);
		// The timings here and below fit a minute-long countdown shown in whole seconds: 60 − 1.5
		// = 58.5 reads as 0 : 58, and RunningOutOfTimeFails fails just after 60 s.
		Assert.Equal("0 : 58", game.TimeText.text);
	}

	/// <summary>
	/// Controls 1 shows only the steering control, 2 the left and right buttons, and 3 (the tilt
	/// choice, as ControlOptionsAreSavedAndShownAgain shows) none.
	/// </summary>
	[Theory]
	[InlineData(1, false, false, true)]
	[InlineData(2, true, true, false)]
	[InlineData(3, false, false, false)]
	public void ControlsLayTheGameButtonsOut(int controls, bool left, bool right, bool steering)
	{
		// The level scene is opened without passing through the garage; Fresh leaves Controls as
		// the only saved value.
		Fresh();
		PlayerPrefs.SetInt("Controls", controls);
		Load("MODE 1");
		Find<GameplayScript>().ShowGameButtons();
		Assert.Equal(new[] { left, right, steering }, Shown(Find<GameplayScript>()));
	}

	[Fact]
	public void RunningOutOfTimeFails()
	{
		var game = Level();
		// The counter is static and keeps counting across tests, hence the baseline.
		int ads = GoogleMobileAdsDemoScript.shown;
		// Timeline after the clock runs out: at 60.1 s the fail image is up and the buttons are
		// hidden. At 61.4 s please-wait has replaced it, by 62.4 s one mobile ad has shown, and at
		// 63.1 s the fail dialog is open with time stopped.
		Engine.Run(60.1f);
		Assert.True(game.failimg.activeSelf);
		Assert.Equal(new[] { false, false, false }, Shown(game));
		Engine.Run(1.1f);
		Assert.False(game.pleasewaitimage.activeSelf);
		Engine.Run(0.2f);
		Assert.True(game.pleasewaitimage.activeSelf && !game.failimg.activeSelf);
		Engine.Run(1);
		Assert.Equal(ads + 1, GoogleMobileAdsDemoScript.shown);
		Assert.False(game.GameFailDialog.activeSelf);
		Engine.Run(0.7f);
		Assert.True(game.GameFailDialog.activeSelf);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void ParkingCompletesTheLevel()
	{
		var game = Level(2);
		// Saved values are set after Level because it deletes all PlayerPrefs first.
		PlayerPrefs.SetInt("totalLevels1", 2);
		PlayerPrefs.SetInt("UserCash", 100);
		var parking = Find<ParkingPositionScript>();
		Enter();
		// One second inside fills the parking meter about half way, so a full park takes about two
		// seconds.
		Engine.Run(1);
		Assert.InRange(parking.parkingImage.fillAmount, 0.49f, 0.51f);
		// Leaving resets the meter to zero and hides it, so the next entry starts from empty.
		Enter("OnTriggerExit");
		Assert.Equal(0, parking.parkingImage.fillAmount);
		Assert.False(parking.parkingImage.gameObject.activeSelf);

		Enter();
		// After 2.1 s inside, the park is complete: the vehicle turns kinematic, the complete
		// image shows, and the game buttons and the zone's first three children are hidden.
		Engine.Run(2.1f);
		var vehicle = Find<EVP.VehicleController>();
		Assert.True(vehicle.GetComponent<Rigidbody>().isKinematic);
		Assert.True(game.compimg.activeSelf);
		Assert.Equal(new[] { false, false, false }, Shown(game));
		Assert.All(Enumerable.Range(0, 3), i => Assert.False(parking.transform.GetChild(i).gameObject.activeSelf));
		var com = vehicle.transform.GetChild(0);
		var before = com.rotation;
		// Over the next 4.8 s the vehicle's first child turns 140 to 150 degrees while the reward
		// is still unpaid.
		Engine.Run(4.8f);
		Assert.InRange(Quaternion.Angle(before, com.rotation), 140, 150);
		Assert.Equal(100, PlayerPrefs.GetInt("UserCash"));

		// The reward lands 0.3 s later: 100 + 1000 = 1100 coins. totalLevels1 rises from 2 to 3
		// because level 2 was the highest open level.
		Engine.Run(0.3f);
		Assert.Equal(1100, PlayerPrefs.GetInt("UserCash"));
		Assert.Equal("1000", game.RewardText.text);
		Assert.Equal(3, PlayerPrefs.GetInt("totalLevels1"));
		// Please-wait comes next, then the complete dialog with time stopped.
		Engine.Run(1.2f);
		Assert.True(game.pleasewaitimage.activeSelf);
		Engine.Run(1.7f);
		Assert.True(game.GameCompleteDialog.activeSelf);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void OnlyTheHighestOpenLevelOpensTheNext()
	{
		// Level 2 with five levels already open: completing it still pays 1000 onto the zero
		// balance Fresh left, but the count stays at 5.
		var game = Level(2);
		PlayerPrefs.SetInt("totalLevels1", 5);
		game.ShowGameComplete();
		Assert.Equal(5, PlayerPrefs.GetInt("totalLevels1"));
		Assert.Equal(1000, PlayerPrefs.GetInt("UserCash"));
	}

	[Fact]
	public void CompleteDialogButtons()
	{
		Level(3);
		var dialog = Find<GameplayScript>().GameCompleteDialog.GetComponent<GameCompleteScript>();
		// Time is stopped as the dialog leaves it, so each button must set it back to 1.
		Time.timeScale = 0;
		Press(dialog.NextButtonClicked);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(4, PlayerPrefs.GetInt("CurrentLevel1"));
		Assert.Equal("Level 4", Find<GameplayScript>().leveltext.text);

		// From level 10, Next goes back to the garage instead of opening another level.
		Level(10);
		Press(Find<GameplayScript>().GameCompleteDialog.GetComponent<GameCompleteScript>().NextButtonClicked);
		Assert.Equal("BusSelection", Application.loadedLevelName);

		foreach (var (press, scene) in new (System.Action<GameCompleteScript>, string)[] {
			(d => d.restartButtonClicked(), "MODE 1"), (d => d.HomeButtonClicked(), "BusSelection"),
			(d => d.garageButtonClicked(), "BusSelection"), (d => d.missionbuttonclicked(), "LevelSelection") })
		{
			Level(5);
			Time.timeScale = 0;
			// Each pass reloads the scene, so the dialog is looked up again rather than reused
			// from the previous pass.
			Press(() => press(Find<GameplayScript>().GameCompleteDialog.GetComponent<GameCompleteScript>()));
			Assert.Equal(scene, Application.loadedLevelName);
			Assert.Equal(1, Time.timeScale);
		}
		Level().GameCompleteDialog.GetComponent<GameCompleteScript>().rateusbutton();
		Assert.Contains("itunes", Application.openedURLs[^1]);
	}

	[Fact]
	public void FailDialogButtons()
	{
		var fail = Level(2).GameFailDialog.GetComponent<GameFailScript>();
		// Found by name; its play count starts with the freshly loaded scene, so one press gives
		// exactly one play.
		var click = GameObject.Find("buttonclick").GetComponent<AudioSource>();
		Time.timeScale = 0;
		Press(fail.RestartButtonClicked);
		Assert.Equal(1, click.plays);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("Level 2", Find<GameplayScript>().leveltext.text);

		fail = Level().GameFailDialog.GetComponent<GameFailScript>();
		int ads = Advertisement.shown;
		Time.timeScale = 0;
		// Going home counts one Unity ad before the garage loads.
		Press(fail.HomeButtonClicked);
		Assert.Equal(ads + 1, Advertisement.shown);
		Assert.Equal("BusSelection", Application.loadedLevelName);
	}

	[Fact]
	public void PauseHoldsTheClockAndAlternatesAds()
	{
		var game = Level();
		var pause = Find<PauseMenuScript>();
		// After two seconds of play, the first pause holds the clock at 0 : 58 for three seconds
		// and shows a Unity ad. Resuming for one second brings the clock to 0 : 57.
		Engine.Run(2);
		int unity = Advertisement.shown, chartboost = ChartboostSDK.Chartboost.shown.Count;
		Press(pause.PauseButtonClicked, 3);
		Assert.True(pause.PauseDialog.activeSelf);
		Assert.Equal("0 : 58", game.TimeText.text);
		Assert.Equal(unity + 1, Advertisement.shown);
		Press(pause.ResumeButtonClicked, 1);
		Assert.False(pause.PauseDialog.activeSelf);
		Assert.Equal("0 : 57", game.TimeText.text);

		// The second pause shows no Unity ad. A Chartboost ad appears once play has resumed for
		// 1.1 s, and AdCallNo has counted both pauses.
		Press(pause.PauseButtonClicked, 3);
		Assert.Equal(unity + 1, Advertisement.shown);
		Assert.Equal(chartboost, ChartboostSDK.Chartboost.shown.Count);
		Press(pause.ResumeButtonClicked, 1.1f);
		Assert.Equal(chartboost + 1, ChartboostSDK.Chartboost.shown.Count);
		Assert.Equal(2, PlayerPrefs.GetInt("AdCallNo"));

		foreach (var (press, scene) in new (System.Action<PauseMenuScript>, string)[] {
			(p => p.RestartButtonClicked(), "MODE 1"), (p => p.HomeButtonClicked(), "BusSelection"), (p => p.missionButtonClicked(), "LevelSelection") })
		{
			Level();
			Find<PauseMenuScript>().PauseButtonClicked();
			Press(() => press(Find<PauseMenuScript>()));
			Assert.Equal(scene, Application.loadedLevelName);
			Assert.Equal(1, Time.timeScale);
			// Restart and home clear the static pause flag; for LevelSelection the flag is not
			// checked.
			Assert.False(PauseMenuScript.isGamePaused && scene != "LevelSelection");
		}
	}

	[Fact]
	public void ControlOptionsAreSavedAndShownAgain()
	{
		var game = Level();
		var pause = Find<PauseMenuScript>();
		// Ticks are in the order steering, buttons, tilt, and the chosen option's tick is the
		// inactive one. With nothing saved, the buttons option reads as chosen.
		bool[] Ticks() => new[] { pause.steeringTick.activeSelf, pause.buttonsTick.activeSelf, pause.tiltcheck.activeSelf };
		Assert.Equal(new[] { true, false, true }, Ticks());
		pause.SteeringOptionClicked();
		Assert.Equal(1, PlayerPrefs.GetInt("Controls"));
		Assert.Equal(new[] { false, true, true }, Ticks());
		// Steering mode shows only the steering control, and tilt mode (3) hides all three.
		Assert.Equal(new[] { false, false, true }, Shown(game));
		pause.tiltButtonClicked();
		Assert.Equal(3, PlayerPrefs.GetInt("Controls"));
		Assert.Equal(new[] { true, true, false }, Ticks());
		Assert.Equal(new[] { false, false, false }, Shown(game));

		// Restarting reloads the scene, so the pause menu is looked up again; it still shows the
		// saved tilt choice.
		Press(pause.RestartButtonClicked);
		pause = Find<PauseMenuScript>();
		Assert.Equal(new[] { true, true, false }, Ticks());
		pause.ButtonsOptionClicked();
		Assert.Equal(2, PlayerPrefs.GetInt("Controls"));
		Assert.Equal(new[] { true, false, true }, Ticks());
		Assert.Equal(new[] { true, true, false }, Shown(Find<GameplayScript>()));
	}

	[Fact]
	public void CheckpointsLeadTheLook()
	{
		Level();
		var look = Find<SmootthhLook>();
		var points = GameObject.Find("points").transform;
		var first = points.GetChild(0).gameObject;
		Assert.True(look.GetComponent<Rigidbody>().freezeRotation);
		// Touching the first checkpoint hides and unparents it, leaving two. The next checkpoint
		// is activated and becomes the look target.
		look.gameObject.SendMessage("OnTriggerEnter", first.GetComponent<Collider>());
		Assert.False(first.activeSelf);
		Assert.Null(first.transform.parent);
		Assert.Equal(2, points.childCount);
		Assert.True(points.GetChild(0).gameObject.activeSelf);
		Assert.Same(points.GetChild(0), look.target);

		// Moving the target sideways opens an angle to close. One smoothed frame turns part of the
		// way, by at least a degree but not to within a degree. With smoothing off, the next frame
		// ends within 0.1 degrees.
		look.target.position = new Vector3(10, 0, 0);
		var aim = Quaternion.LookRotation(new Vector3(10, 0, 0) - look.transform.position);
		float start = Quaternion.Angle(look.transform.rotation, aim);
		Engine.Frame();
		float after = Quaternion.Angle(look.transform.rotation, aim);
		Assert.InRange(after, 1, start - 1);
		look.smooth = false;
		Engine.Frame();
		Assert.InRange(Quaternion.Angle(look.transform.rotation, aim), 0, 0.1f);
	}

	[Fact]
	public void LightsTurnOffAtStartAndOnOneByOne()
	{
		var game = Level();
		var lights = GameObject.Find("Lights").transform;
		// All three lights start off, and each activeLight call switches on the next one in order.
		Assert.All(Enumerable.Range(0, 3), i => Assert.False(lights.GetChild(i).gameObject.activeSelf));
		game.activeLight();
		game.activeLight();
		Assert.Equal(new[] { true, true, false }, Enumerable.Range(0, 3).Select(i => lights.GetChild(i).gameObject.activeSelf));

		var brakes = Find<LightsHandler>();
		// Braking turns both brake lights on at the next frame; racing turns them off even while
		// braking.
		brakes.isbreak = true;
		Engine.Frame();
		Assert.True(brakes.leftLight.activeSelf && brakes.rightLight.activeSelf);
		brakes.isRace = true;
		Engine.Frame();
		Assert.False(brakes.leftLight.activeSelf || brakes.rightLight.activeSelf);
	}

	[Fact]
	public void BarrierOpensAndTheTrainGoesQuiet()
	{
		Level();
		var barrier = Find<OpenBarrier>();
		// Both gates are enabled at once, and the train sound stays on until between 2.9 and 3.1
		// s.
		barrier.openGates();
		Assert.True(barrier.phatak1.enabled && barrier.phatak2.enabled);
		Engine.Run(2.9f);
		Assert.True(barrier.trainSound.enabled);
		Engine.Run(0.2f);
		Assert.False(barrier.trainSound.enabled);
	}

	[Fact]
	public void WaterSetsItsKeywordsAndLight()
	{
		Level();
		var displace = Find<GerstnerDisplace>();
		// The displacement keywords follow the component's enabled state immediately, with no
		// frame needed.
		Assert.True(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_ON"));
		Assert.False(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_OFF"));
		displace.enabled = false;
		Assert.True(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_OFF"));
		Assert.False(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_ON"));
		displace.enabled = true;
		Assert.True(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_ON"));

		var lighting = Find<SpecularLighting>();
		// After a frame, the water's shared material holds the specular light's forward direction
		// as _WorldLightDir.
		Engine.Frame();
		Assert.Equal(lighting.specularLight.forward.ToString(), Find<WaterBase>().sharedMaterial.GetVector("_WorldLightDir").ToString());
	}
}
