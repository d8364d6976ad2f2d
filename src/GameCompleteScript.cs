/*
 * Level-complete button handlers; most reset Time.timeScale to 1 before loading a scene, undoing
 * the 0 that GameplayScript sets when it opens its end dialogs.
 */
using UnityEngine;

public class GameCompleteScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	public void NextButtonClicked()
	{
		Time.timeScale = 1;
		int modeSelection = PlayerPrefs.GetInt("ModeSelection");
		// Progress is saved per mode under "CurrentLevel" plus the mode number, default 1; mode 2
		// at level 3 saves 4 under "CurrentLevel2".
		int level = PlayerPrefs.GetInt ("CurrentLevel"+modeSelection, 1);
		level++;
		PlayerPrefs.SetInt ("CurrentLevel"+modeSelection, level);
		// Reloading lets GameplayScript.Start read the new level; past 10, BusSelection loads
		// instead.
		if(level <= 10)
			Application.LoadLevel(Application.loadedLevel);
		else
			Application.LoadLevel ("BusSelection");
	}
	
	public void HomeButtonClicked()
	{
		Time.timeScale = 1;
		Application.LoadLevel("BusSelection");
	}

	public void restartButtonClicked()
	{

		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void rateusbutton()
	{
		Application.OpenURL("https://itunes.apple.com/us/app/parking-obstacle-course-3d/idYOUR_APP_ID?ls=1&mt=8");
	}
	
	public void moreapps()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
	}

	public void missionbuttonclicked()
	{
		Time.timeScale = 1;

		Application.LoadLevel("LevelSelection");
	}

	public void garageButtonClicked()
	{
		Time.timeScale = 1;
		Application.LoadLevel("BusSelection");
	}
}
