/*
 * Menu scenes are driven like the levels. Garage starts from cleared prefs with a coin balance and
 * opens the vehicle garage, while the mode and level tests load their scenes directly. Garage
 * index i matches the prefs keys Bus(i+1)Status and SelectedBus, so index 1 is Bus2Status. Ad
 * counters, the store's pay flag and balances, and the opened-URL list persist between tests. They
 * are therefore read as differences or reset in finally.
 */
using System.Linq;
using Soomla.Store;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static Play;

public class MenuTests
{
	static HorizontalScrollSnapTest Garage(int coins = 0)
	{
		Fresh();
		PlayerPrefs.SetInt("UserCash", coins);
		Load("BusSelection");
		return Find<HorizontalScrollSnapTest>();
	}

	/// <summary>
	/// Index of the single active vehicle, or -1 when none or more than one is active, so a browse
	/// that leaves two shown fails the index check.
	/// </summary>
	static int Shown(HorizontalScrollSnapTest g) => g.Buses.Count(b => b.activeSelf) == 1 ? System.Array.FindIndex(g.Buses, b => b.activeSelf) : -1;

	[Fact]
	public void BrowsingWrapsAndShowsLockedOrOwned()
	{
		var g = Garage();
		// Right from vehicle 0 shows vehicle 1, locked, priced 1500 and with no select button.
		Press(g.RightButtonDown);
		Assert.Equal(1, Shown(g));
		Assert.Equal("Cargo Truck", g.carsName.text);
		Assert.True(g.Locked.activeSelf && g.demoCoin.activeSelf && !g.selectButton.activeSelf);
		Assert.Equal("1500", g.BusPriceText.text);
		// Browsing wraps: two lefts from 1 reach 9, and right from 9 returns to 0, which is owned
		// from the start.
		Press(g.LeftButtonDown);
		Press(g.LeftButtonDown);
		Assert.Equal(9, Shown(g));
		Assert.Equal("City Bus", g.carsName.text);
		Assert.Equal("15000", g.BusPriceText.text);
		Press(g.RightButtonDown);
		Assert.Equal(0, Shown(g));
		Assert.Equal("4X4 Jeep", g.carsName.text);
		Assert.True(!g.Locked.activeSelf && g.ownedImage.activeSelf && g.selectButton.activeSelf);
	}

	[Fact]
	public void DragSnapsTheNearestButtonToTheCentre()
	{
		var g = Garage();
		PlayerPrefs.SetInt("Bus4Status", 1);
		g.startDrag();
		// A panel offset of -860 is closest to button 3. Three seconds after the drag ends, that
		// button sits at the centre (x within 1 of 0) and its owned vehicle is shown.
		g.panel.anchoredPosition = new Vector2(-860, 0);
		Engine.Frame();
		Press(g.endDrag, 3);
		Assert.Equal(3, g.minbuttonNum);
		Assert.Equal(3, Shown(g));
		Assert.Equal("Raid Truck", g.carsName.text);
		Assert.True(g.ownedImage.activeSelf);
		Assert.InRange(g.btn[3].transform.position.x, -1, 1);
	}

	[Fact]
	public void BuyingNeedsEnoughCoins()
	{
		// 2000 coins buys vehicle 1 at 1500 and leaves 500, too few for vehicle 2.
		var g = Garage(2000);
		Press(g.RightButtonDown);
		Press(g.UnlockedButtonClicked);
		// The buy dialog replaces the lock, and No brings the lock back without buying.
		Assert.True(g.BuyDialog.activeSelf && !g.Locked.activeSelf);
		Press(g.NoButtonClickedBuyDialog);
		Assert.True(!g.BuyDialog.activeSelf && g.Locked.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("Bus2Status"));

		Press(g.UnlockedButtonClicked);
		Press(g.YesButtonClickedBuyDialog);
		Assert.Equal(1, PlayerPrefs.GetInt("Bus2Status"));
		Assert.Equal(500, PlayerPrefs.GetInt("UserCash"));
		Assert.Equal("500", g.usercash.text);
		Assert.True(g.selectButton.activeSelf && g.ownedImage.activeSelf && g.BusPriceText.text == "");

		Press(g.RightButtonDown);
		Press(g.UnlockedButtonClicked);
		// Short of cash, only the not-enough dialog opens, and closing it restores the lock.
		Assert.True(g.NotEnoughCashDialog.activeSelf && !g.BuyDialog.activeSelf);
		Press(g.OkButtonNotEnoughCash);
		Assert.True(!g.NotEnoughCashDialog.activeSelf && g.Locked.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("Bus3Status"));
	}

	[Fact]
	public void OnlyOwnedVehiclesOrVehicleOneArePlayed()
	{
		var g = Garage();
		Press(g.RightButtonDown);
		// Playing a locked vehicle stays in the garage.
		Press(g.playButtonClicked);
		Assert.Equal("BusSelection", Application.loadedLevelName);

		PlayerPrefs.SetInt("Bus3Status", 1);
		Press(g.RightButtonDown);
		Press(g.playButtonClicked);
		Assert.Equal("ModeSelection", Application.loadedLevelName);
		Assert.Equal(3, PlayerPrefs.GetInt("SelectedBus"));

		g = Garage();
		var loading = GameObject.Find("Loading").GetComponent<UnityEngine.UI.Image>();
		// Vehicle 0 plays with no status saved. The loading image shows at once and the next scene
		// loads a frame later.
		g.playButtonClicked();
		Assert.True(loading.enabled);
		Engine.Frame();
		Assert.Equal("ModeSelection", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedBus"));
	}

	[Fact]
	public void VideoGivesCoins()
	{
		var g = Garage(100);
		Assert.True(g.watchVideoButton.activeSelf && g.watchVideoButtonMain.activeSelf);
		int ads = Advertisement.shown;
		// A video pays 500 coins (100 to 600) and counts one Unity ad.
		Press(g.VideoButtonClicked);
		Assert.Equal(600, PlayerPrefs.GetInt("UserCash"));
		Assert.Equal("600", g.usercash.text);
		Assert.Equal(ads + 1, Advertisement.shown);
	}

	[Fact]
	public void UnlockAllNeedsAPaidPurchase()
	{
		var g = Garage();
		// Without a paying market nothing unlocks and the unlock-all button stays.
		Press(g.unlockAllButtonClicked);
		Assert.Equal(0, PlayerPrefs.GetInt("Bus5Status"));
		Assert.True(g.unlockAll.activeSelf);
		try
		{
			SoomlaStore.marketPays = true;
			Press(g.RightButtonDown);
			Press(g.unlockAllButtonClicked);
			// A paid purchase sets all ten statuses and unlocks the vehicle on show.
			Assert.All(Enumerable.Range(1, 10), i => Assert.Equal(1, PlayerPrefs.GetInt("Bus" + i + "Status")));
			Assert.True(!g.Locked.activeSelf && !g.unlockAll.activeSelf && g.selectButton.activeSelf);

			// After every pref is wiped, reloading restores the statuses from the store's purchase
			// balance and hides unlock-all.
			PlayerPrefs.DeleteAll();
			Load("BusSelection");
			Assert.False(Find<HorizontalScrollSnapTest>().unlockAll.activeSelf);
			Assert.Equal(1, PlayerPrefs.GetInt("Bus7Status"));
			// The garage left behind by the reload no longer hears the store.
			Assert.Single(StoreEvents.OnItemPurchased.GetInvocationList());
			Assert.Single(StoreEvents.OnSoomlaStoreInitialized.GetInvocationList());
		}
		finally
		{
			// Resets the store statics so later tests see an unpaid store with no balances.
			SoomlaStore.marketPays = false;
			StoreInventory.balances.Clear();
		}
	}

	[Fact]
	public void GarageStartQuitAndLinks()
	{
		int shown = ChartboostSDK.Chartboost.shown.Count;
		var g = Garage(700);
		Assert.Contains("ZoomIn", g.anim.triggers);
		// The coin text starts with a space.
		Assert.Equal(" 700", g.usercash.text);
		Assert.Equal("1/30", g.LevelCompletedText.text);
		// The Chartboost ad on entry appears between 0.8 and 1.1 s.
		Engine.Run(0.8f);
		Assert.Equal(shown, ChartboostSDK.Chartboost.shown.Count);
		Engine.Run(0.3f);
		Assert.Equal(shown + 1, ChartboostSDK.Chartboost.shown.Count);

		// Quitting asks first: closing the dialog does not quit, and confirming does.
		Press(g.QuitButtonClicked);
		Assert.True(g.ExitDialogue.activeSelf);
		Press(g.CloseQuit);
		Assert.False(g.ExitDialogue.activeSelf || Application.hasQuit);
		Press(g.QuitConfirm);
		Assert.True(Application.hasQuit);

		Application.hasQuit = false;
		// Holding Escape for one frame also quits.
		Input.held.Add(KeyCode.Escape);
		Engine.Frame();
		Assert.True(Application.hasQuit);

		g.LikeButtonClicked();
		g.MoreAppsButtonClicked();
		// Like opens the store details page and More apps the developer page, the last two URLs in
		// that order.
		Assert.StartsWith("market://details?id=", Application.openedURLs[^2]);
		Assert.Contains("developer?id=", Application.openedURLs[^1]);
	}

	[Fact]
	public void MusicSettingIsKept()
	{
		Garage();
		var music = Find<SettingButtonsScript>();
		// With no MusicStatus saved, the off button shows. Turning music off saves 0, and after a
		// reload the on button shows instead.
		Assert.True(!music.musicOn.activeSelf && music.musicoff.activeSelf);
		Press(music.MusciOffButtonClicked);
		Assert.Equal(0, PlayerPrefs.GetInt("MusicStatus", 1));
		Load("BusSelection");
		music = Find<SettingButtonsScript>();
		Assert.True(music.musicOn.activeSelf && !music.musicoff.activeSelf);
		Press(music.MusciOnButtonClicked);
		Assert.Equal(1, PlayerPrefs.GetInt("MusicStatus"));
		Assert.True(!music.musicOn.activeSelf && music.musicoff.activeSelf);
		music.QuitButtonClicked();
		Assert.True(Application.hasQuit);
	}

	[Fact]
	public void TurntableTurnsThirtyDegreesASecond()
	{
		var g = Garage();
		// A first frame lets the turntable start before the reference rotation is taken.
		Engine.Frame();
		var bus = g.Buses[0].transform;
		var before = bus.rotation;
		Engine.Run(1);
		Assert.InRange(Quaternion.Angle(before, bus.rotation), 29.9f, 30.1f);
		// forward.x near 0.5 is sin 30°, which fits a 30-degree turn about the vertical axis from
		// facing +z.
		Assert.InRange(bus.forward.x, 0.49f, 0.51f);
	}

	[Fact]
	public void ModeChoiceIsSaved()
	{
		Fresh();
		PlayerPrefs.SetInt("UserCash", 300);
		Load("ModeSelection");
		var modes = Find<ModeSelectionHandlerScript>();
		Assert.Equal("300", modes.usercashText.text);
		Assert.Equal("1/30", modes.levelText.text);
		Press(modes.moreAppClicked);
		Assert.Contains("developer?id=", Application.openedURLs[^1]);
		// Hard mode saves mode 3 and opens level selection.
		Press(modes.hardmodeButtonClicked);
		Assert.Equal(3, PlayerPrefs.GetInt("ModeSelection"));
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		Load("ModeSelection");
		Press(Find<ModeSelectionHandlerScript>().backButtonClicked);
		Assert.Equal("BusSelection", Application.loadedLevelName);
	}

	[Fact]
	public void LevelsPastTheOpenOnesAreLocked()
	{
		Fresh();
		PlayerPrefs.SetInt("ModeSelection", 2);
		Load("LevelSelection");
		var levels = Find<LevelSelectionScript>();
		// Mode 2 with no totalLevels2 saved leaves only level 1 unlocked.
		Assert.Equal(new[] { false, true, true }, levels.locks.Take(3).Select(l => l.activeSelf));

		PlayerPrefs.SetInt("totalLevels2", 3);
		Time.timeScale = 0;
		// With three levels open, locks show from index 3 on, seven in all, and loading the scene
		// sets time back to 1.
		Load("LevelSelection");
		levels = Find<LevelSelectionScript>();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(7, levels.locks.Count(l => l.activeSelf));
		Assert.False(levels.locks[2].activeSelf);
		Assert.True(levels.locks[3].activeSelf);

		// Button index 2 starts level 3 of mode 2: the loading image shows, and one frame later
		// the scene loads.
		levels.LevelButtonClicked(2);
		Assert.True(GameObject.Find("Loading").GetComponent<UnityEngine.UI.Image>().enabled);
		Engine.Frame();
		Assert.Equal(3, PlayerPrefs.GetInt("CurrentLevel2"));
		Assert.Equal("MODE 2", Application.loadedLevelName);

		Load("LevelSelection");
		var click = GameObject.Find("buttonclick").GetComponent<AudioSource>();
		// Back plays the click once and returns to mode selection.
		Press(Find<LevelSelectionScript>().BackButtonClicked);
		Assert.Equal(1, click.plays);
		Assert.Equal("ModeSelection", Application.loadedLevelName);
	}
}
