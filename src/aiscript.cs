/*
 * When a cube-tagged object enters this trigger, hides and unparents it, then activates the first
 * child of "points" and points SmootthhLook at it.
 */
using UnityEngine;

public class aiscript : MonoBehaviour {
	GameObject points;     

	// Use this for initialization
	void Start () {
		points =GameObject.Find("points");
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag.Equals ("cube")) {
			other.gameObject.SetActive(false);
			// If the cube sits under "points", detaching it lets GetChild(0) find the next point.
			other.gameObject.transform.parent = null;
			enableNextPoint();
				}
				
						}
	void enableNextPoint() {
		// With no children left, nothing is activated.
		if(points.transform.childCount != 0)
		{
			FindObjectOfType<SmootthhLook>().target = points.transform.GetChild(0).gameObject.transform;
			
			points.transform.GetChild(0).gameObject.SetActive(true);
		}
	}
}
