/*
 * Fail-dialog buttons: each plays the sound on the "buttonclick" object and restores
 * Time.timeScale to 1, then reloads this scene or, after showing an ad if one is ready, opens
 * BusSelection.
 */
using UnityEngine;

using UnityEngine.Advertisements;

public class GameFailScript : MonoBehaviour {
	// Use this for initialization
	void Start () 
	{
	}

	// Update is called once per frame
	void Update () 
	{
	}

	public void RestartButtonClicked()
	{
		Time.timeScale = 1;
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		Application.LoadLevel(Application.loadedLevel);
	}

	public void HomeButtonClicked () {
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		Time.timeScale = 1;
		if(Advertisement.IsReady() )
			Advertisement.Show();
		Application.LoadLevel ("BusSelection");
	}
}
