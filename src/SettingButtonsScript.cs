/*
 * Shows one of two music toggle objects based on the saved MusicStatus preference, and each button
 * stores the flipped value and swaps which object is shown.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class SettingButtonsScript: MonoBehaviour {

	public GameObject musicOn;
	public GameObject musicoff;

	// Use this for initialization
	void Start () {
		PlayerPrefs.GetInt ("MusicStatus", 0);
		// When the key is missing the default is 1, so musicoff is shown; a stored 0 shows musicOn
		// instead.
		if (PlayerPrefs.GetInt ("MusicStatus", 1) == 0) {
			musicOn.SetActive (true);
			musicoff.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("MusicStatus", 1) == 1) {
			musicOn.SetActive (false);
			musicoff.SetActive (true);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void RateButtonClicked()
	{
	}
	public void MusciOnButtonClicked(){
		// Stores 1, the value Start maps to showing musicoff.
		PlayerPrefs.SetInt ("MusicStatus", 1);
		musicOn.SetActive (false);
		musicoff.SetActive (true);
	}
	public void MusciOffButtonClicked(){
		PlayerPrefs.SetInt ("MusicStatus", 0);
		musicOn.SetActive (true);
		musicoff.SetActive (false);
	}
	public void QuitButtonClicked()
	{
		Application.Quit();
	}
}
