/*
 * Runs one timed parking level. Start places the saved bus at the saved level's spawn pose and
 * moves the parking point to that level's target. Update counts down while isGameStarted is true
 * and the game is not paused, and calls ShowGameOver at zero. Both end paths hide the controls and
 * chain Invoke calls: result image for 1.2s, please-wait for 1s, interstitial ad, then the dialog
 * 0.7s later.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Advertisements;


public class GameplayScript : MonoBehaviour {
	public GameObject[] GameButtons;
	public static bool isGameStarted;
	public static bool isGameComplete;
	
	public Text TimeText;
	public float LevelTime;
	private float currentTime;
	public GameObject GameCompleteDialog,GameFailDialog;
	public Text RewardText;
	private GameObject lightmain;
	public static int counter;

	public GameObject vehicles,parkingpoint,LevelParent;
	public Text leveltext;
	public GameObject compimg,failimg,pleasewaitimage;
	
	void Awake()
	{
		// The static counter survives scene reloads, so it is reset here; Awake also switches
		// every light off before play begins.
		lightmain =  GameObject.Find("Lights");
		counter = 0;
		deActiveAllLights();

	}
	// Use this for initialization
	void Start () {
		isGameComplete = false;
		isGameStarted = false;
		ShowGameButtons();
		currentTime = LevelTime;

		int modeSelection = PlayerPrefs.GetInt ("ModeSelection");
		int selectedLevel = PlayerPrefs.GetInt ("CurrentLevel"+modeSelection);
		int carNumber =  PlayerPrefs.GetInt("SelectedBus");
		
		
		leveltext.text = "Level "+selectedLevel.ToString();
		// Saved numbers are 1-based; bus 2 on level 3 uses vehicles child 1 and LevelParent child
		// 2.
		SetLevel(carNumber-1,selectedLevel-1 );
	}

	/// <summary>
	/// Each level object needs child 0 as the bus spawn pose and child 1 as the parking target.
	/// </summary>
	void SetLevel(int carNumber, int selectedLevel) {
		vehicles.transform.GetChild(carNumber).gameObject.SetActive(true);
		vehicles.transform.GetChild(carNumber).transform.position = LevelParent.transform.GetChild(selectedLevel).GetChild(0).transform.position;
		vehicles.transform.GetChild(carNumber).transform.rotation = LevelParent.transform.GetChild(selectedLevel).GetChild(0).transform.rotation;
		parkingpoint.transform.position = LevelParent.transform.GetChild(selectedLevel).GetChild(1).transform.position;
	}
	public void HideGameButtons()
	{
		foreach(GameObject gameButton in GameButtons)
		{
			gameButton.SetActive(false);
		}
	}

	public void ShowGameButtons()
	{
		foreach(GameObject gameButton in GameButtons)
		{
			gameButton.SetActive(true);
		}
		// Controls defaults to 2: 1 hides buttons 0 and 1, 2 hides button 2, 3 hides all three;
		// any other value leaves every button shown.
		int controls = PlayerPrefs.GetInt("Controls", 2);
		if (controls == 1)
		{
			GameButtons[0].SetActive(false);
			GameButtons[1].SetActive(false);
		} else if (controls == 2)
		{
			GameButtons[2].SetActive(false);
		} else if (controls == 3)
		{
			GameButtons[0].SetActive(false);
			GameButtons[1].SetActive(false);
			GameButtons[2].SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(isGameStarted && currentTime > 0 && !PauseMenuScript.isGamePaused)
		{
			currentTime -= Time.deltaTime;
			TimeText.text = ToMinuteSeconds(currentTime);
			return;
		}
		else if (isGameStarted && !isGameComplete && currentTime <= 0 && !PauseMenuScript.isGamePaused)
		{
			// isGameComplete stops this repeating every frame after time runs out, and blocks a
			// fail once the level is complete.
			ShowGameOver();
		}
	}
	
	public void ShowGameOver()
	{
		
		isGameComplete = true;
		HideGameButtons();
		failimg.SetActive(true);
		Invoke ("ShowPleaseWaitGamefail", 1.2f);
	}

	void showadfail()
	{
		failimg.SetActive(false);
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
		Invoke("showfaildialouge",0.7f);
	}

	void showfaildialouge()
	{
		// Time is frozen only at the last step because Invoke delays run on scaled time and would
		// never fire at 0.
		Time.timeScale = 0;
		GameFailDialog.SetActive(true);
	}
	public void ShowGameComplete()
	{
		
		
		int modeSelection = PlayerPrefs.GetInt ("ModeSelection");
		int totalAllowedLevels = PlayerPrefs.GetInt ("totalLevels"+modeSelection,1);
		int selectedLevel = PlayerPrefs.GetInt ("CurrentLevel"+modeSelection,1);
		int userCash = PlayerPrefs.GetInt ("UserCash");
		// The reward is 500 per level number, so finishing level 3 adds 1500.
		userCash += 500 * selectedLevel;
		RewardText.text = 500*selectedLevel+string.Empty;
		PlayerPrefs.SetInt ("UserCash", userCash);
		// Only finishing the highest unlocked level unlocks the next; replaying an earlier level
		// leaves totalLevels unchanged.
		if(selectedLevel == totalAllowedLevels)
		{
			totalAllowedLevels += 1;
			PlayerPrefs.SetInt ("totalLevels"+modeSelection, totalAllowedLevels);
		}
		isGameComplete = true;
		HideGameButtons();
		compimg.SetActive(true);
		Invoke ("ShowPleaseWaitGameComplete", 1.2f);
	}

	void showadcomp()
	{
		compimg.SetActive(false);
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
		Invoke("showcompdialouge",0.7f);
	}
	
	void showcompdialouge()
	{
		Time.timeScale = 0;
		GameCompleteDialog.SetActive(true);
	}
	
	public void ShowPleaseWaitGameComplete()
	{
		compimg.SetActive(false);
		pleasewaitimage.SetActive(true);
		Invoke("showadcomp",1.0f);
	}
	
	public void ShowPleaseWaitGamefail()
	{
		failimg.SetActive(false);
		pleasewaitimage.SetActive(true);
		Invoke("showadfail",1.0f);
	}
	
	private string ToMinuteSeconds(float time)
	{
		// Truncates to whole seconds and pads them: 65.7 gives "1 : 05", 75 gives "1 : 15".
		int minutes = ((int)time) / 60;
		int seconds = ((int)time) % 60;
		
		if(seconds < 10)
		{
			return minutes+" : 0"+seconds;
		}
		else 
		{
			return minutes+" : "+seconds ;
		}
	}

	void deActiveAllLights ()
	{
		for (int i = 0; i < lightmain.transform.childCount; i++)
			lightmain.transform.GetChild(i).gameObject.SetActive(false);
	}
	public void activeLight ()
	{
		// Each call lights the next child of Lights in order; counter tracks which one.
		lightmain.transform.GetChild(counter).gameObject.SetActive(true);
		counter++;
	}
}
