/*
 * Runs the level selection screen for the mode saved in "ModeSelection". Start locks all ten
 * buttons and then unlocks the first "totalLevels{mode}" of them, with a default of 1. A click
 * stores the chosen 1-based level and loads that mode's scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionScript : MonoBehaviour {

    public GameObject[] locks;   
	// Use this for initialization
	void Start () {
        // Resets the time scale because the pause menu can load this scene while the time scale is
        // still 0.
        Time.timeScale = 1f;
        int modeSelection = PlayerPrefs.GetInt("ModeSelection");
        int totalAllowedLevels = PlayerPrefs.GetInt("totalLevels" + modeSelection, 1);
        for (int i = 0; i < 10; i++)
        {
            locks[i].SetActive(true);
        }
        // Assumes at least totalAllowedLevels lock entries; for example, a stored 3 unlocks levels
        // 1 to 3.
        for (int i = 0; i < totalAllowedLevels; i++)
        {
            locks[i].SetActive(false);
        }
	}
    public void LevelButtonClicked(int level)
    {
        int modeSelection = PlayerPrefs.GetInt("ModeSelection");
        // level is the zero-based button index, so button 0 stores level 1.
        PlayerPrefs.SetInt("CurrentLevel"+modeSelection,level+1);
        GameObject.Find("Loading").GetComponent<Image>().enabled= true;
        Application.LoadLevel("MODE "+modeSelection);
    }
	// Update is called once per frame
	void Update () {
	
	}
    public void BackButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        Application.LoadLevel("ModeSelection");
    }
}
