/*
 * Runs the in-game pause menu and the control-scheme options. "Controls" is stored as 1 for
 * steering, 2 for buttons and 3 for tilt, with buttons as the default; each option handler toggles
 * the on-screen controls and saves the value. Pausing sets Time.timeScale to 0, and the resume,
 * restart and home handlers set it back to 1. Each pause also shows an ad, alternating between
 * networks through a counter kept in PlayerPrefs.
 */
using UnityEngine;

public class PauseMenuScript : MonoBehaviour {

	public GameObject PauseDialog;
	/// <summary>
	/// Static, so other scripts can read the pause state without a reference to this menu.
	/// </summary>
	public static bool isGamePaused;
	public GameObject buttonsTick;
	public GameObject steeringTick;
	public GameObject tiltcheck;
    public GameObject LeftButton;
    public GameObject RightButton;
    public GameObject Steering;
	// Use this for initialization
	void Start () {
		// Each tick object is active for the options that are not chosen; for example, a value of
		// 2 hides buttonsTick and shows the other two.
		int control = PlayerPrefs.GetInt ("Controls",2);
		if (control == 1) {
			steeringTick.SetActive (false);
			buttonsTick.SetActive (true);
			tiltcheck.SetActive (true);
		}
		if (control == 2) {
			steeringTick.SetActive (true);
			buttonsTick.SetActive (false);
			tiltcheck.SetActive (true);
		}
		if (control == 3) {
			steeringTick.SetActive (true);
			buttonsTick.SetActive (true);
			tiltcheck.SetActive (false);
		}
		isGamePaused = false;
		ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Pause);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void ButtonsOptionClicked()
	{
        steeringTick.SetActive(true);
        buttonsTick.SetActive(false);   
        tiltcheck.SetActive(true);
        Steering.SetActive(false);
        LeftButton.SetActive(true);
        RightButton.SetActive(true);
		PlayerPrefs.SetInt ("Controls", 2);

	}
	public void SteeringOptionClicked()
	{
        steeringTick.SetActive(false);
        buttonsTick.SetActive(true);    
        tiltcheck.SetActive(true);
        Steering.SetActive(true);
        LeftButton.SetActive(false);
        RightButton.SetActive(false);
		PlayerPrefs.SetInt ("Controls", 1);
	}
	public void tiltButtonClicked()
	{
		steeringTick.SetActive(true);
		buttonsTick.SetActive(true);    
		Steering.SetActive(false);
		tiltcheck.SetActive(false);
		LeftButton.SetActive(false);
		RightButton.SetActive(false);
		PlayerPrefs.SetInt ("Controls", 3);
	}
	public void ShowPauseDailog()
	{
		PauseDialog.SetActive(true);
		// A time scale of 0 stops physics and any motion based on deltaTime until HidePauseDialog
		// sets it back to 1.
		Time.timeScale = 0;
	}
	public void HidePauseDialog()
	{
		PauseDialog.SetActive(false);
		Time.timeScale = 1;
	}
	public void PauseButtonClicked()
	{
		isGamePaused = true;
		ShowPauseDailog();
		Time.timeScale = 0;
		print (Time.timeScale);
		int adCallNo = PlayerPrefs.GetInt ("AdCallNo", 0);
		// Alternates by the parity of the stored counter. Even counts use Unity Ads, falling back
		// to the Google Mobile Ads interstitial when Unity Ads is not ready; odd counts schedule
		// Chartboost. Counts 0, 1, 2 give Unity, Chartboost, Unity.
		if(adCallNo%2 ==0){
			print ("Call to unity ad");
			if (UnityEngine.Advertisements.Advertisement.IsReady ()) {
				UnityEngine.Advertisements.Advertisement.Show ();
			} else {
				FindObjectOfType<GoogleMobileAdsDemoScript> ().ShowInterstitial ();
			}
		}
		else{
			print ("Call to chartboost ad");
			Invoke ("ShowChartboostAd", 1f);
		}
		adCallNo++;
		// Saved after every pause, so the alternation carries across scenes and restarts.
		PlayerPrefs.SetInt ("AdCallNo", adCallNo);

	}
	void ShowChartboostAd()
	{
		ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Pause);
		Debug.Log("Initialized in pause = " + ChartboostSDK.Chartboost.isInitialized());
		Debug.Log("Has interstitial pause = " + ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Pause));

	}
	public void ResumeButtonClicked()
	{
		isGamePaused = false;
		HidePauseDialog();
	}
	public void RestartButtonClicked()
	{
		isGamePaused = false;
		// The time scale is kept across scene loads, so it is reset before the reload, or the
		// restarted level would begin frozen.
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel);
	}
	public void HomeButtonClicked()
	{
		isGamePaused = false;
		Time.timeScale = 1;
		Application.LoadLevel("BusSelection");
	}
	public void missionButtonClicked(){
		// Leaves the time scale as it is; LevelSelectionScript sets it back to 1 in its Start.
		Application.LoadLevel ("LevelSelection");
	}

}
