using UnityEngine;

public class LightsHandler : MonoBehaviour {

	public GameObject rightLight;
	public GameObject leftLight;
	public bool isbreak;
	public bool isRace;
	// Use this for initialization
	void Start () {
		// Resets any Inspector values, so both flags start false.
		isbreak = false;
		isRace = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (isbreak) {
			leftLight.SetActive(true);
			rightLight.SetActive(true);
		}
		// Checked after the brake flag, so racing wins when both are set.
		if (isRace) {
			leftLight.SetActive(false);
			rightLight.SetActive(false);
		}



	
	}
}
