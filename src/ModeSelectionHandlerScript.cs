/*
 * Shows the saved cash and level progress, then records the chosen difficulty as 1, 2 or 3 under
 * "ModeSelection" before loading level selection. That number later picks both the level key
 * suffix and the scene name "MODE n".
 */
using UnityEngine;
using UnityEngine.UI;

public class ModeSelectionHandlerScript : MonoBehaviour {
	public Text usercashText;
	int usercash;
	public Text levelText;
	int  totallevels ;
	int levelCompleted ;
	void Start () {
		usercash =PlayerPrefs.GetInt ("UserCash");
		totallevels =PlayerPrefs.GetInt ("TotalLevels",30);
		// Read without a mode suffix, with a default of 1 when the key is missing.
		levelCompleted =PlayerPrefs.GetInt ("CurrentLevel",1);
		usercashText.text = usercash + "";
		levelText.text = levelCompleted + "/" + totallevels;

	}
	public void moreAppClicked(){
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Sample+Studio");
	}
	public void watchVideoButton(){
		
	}
	public void backButtonClicked(){
		Application.LoadLevel ("BusSelection");
	}
	public void easymodeButtonClicked(){
		PlayerPrefs.SetInt ("ModeSelection", 1);
		Application.LoadLevel ("LevelSelection");
	}
	public void normalmodeButtonClicked(){
		PlayerPrefs.SetInt ("ModeSelection", 2);
		Application.LoadLevel ("LevelSelection");
	}
	public void hardmodeButtonClicked(){
		PlayerPrefs.SetInt ("ModeSelection", 3);
		Application.LoadLevel ("LevelSelection");
	}
}
