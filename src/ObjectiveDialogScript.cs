/*
 * Hides the gameplay buttons when the scene starts; OK starts the game through the static
 * GameplayScript.isGameStarted flag, closes the dialog and sets camera rotation damping.
 */
using UnityEngine;

public class ObjectiveDialogScript : MonoBehaviour {

    public GameObject ObjectiveDialog;
	// Use this for initialization
	void Start () {
        FindObjectOfType<GameplayScript>().HideGameButtons();
	}
    public void ShowObjectiveDialog()
    {
        ObjectiveDialog.SetActive(true);
    }
    public void HideObjectiveDialog()
    {
        ObjectiveDialog.SetActive(false);
    }
    public void OkButtonClicked()
    {
        GameplayScript.isGameStarted = true;
        HideObjectiveDialog();
        GameObject.Find("Main Camera").GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.rotationDamping=3;
    }
}
