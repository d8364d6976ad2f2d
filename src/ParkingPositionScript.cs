/*
 * Handles a parking trigger. While the player stays inside, a radial image fills over about two
 * seconds; a full fill freezes the vehicle, hides the game buttons and the trigger's first three
 * children, and spins the "CoM" object. Five seconds later the game-complete screen is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ParkingPositionScript : MonoBehaviour {

    bool isInParkingPosition = false;
    bool isReadyTostartParking = false;
    public Image parkingImage;
    bool isPassengerIsInTheBus;
    bool gameComplete;
    Transform com;
	// Use this for initialization
	void Start () {
        isPassengerIsInTheBus = false;
        gameComplete = false;
        isInParkingPosition = false;        
        isReadyTostartParking = false;
    }
	
	// Update is called once per frame
	void Update () 
    {
        // Fills at 0.5 per second, so the fill goes from 0 to 1 in about two seconds; leaving the
        // trigger resets it.
        if (isInParkingPosition && parkingImage.fillAmount < 1&&!isReadyTostartParking)
        {
            parkingImage.fillAmount += 0.5f * Time.deltaTime;
        }
        else if (isInParkingPosition && !isReadyTostartParking)
        {
            // Runs once: isReadyTostartParking becomes true inside ActivateParking, which blocks
            // both branches afterwards.
            ActivateParking();
        }
        if (gameComplete)
        {
            // Turns "CoM" at 30 degrees per second from activation until GameComplete clears the
            // flag.
            GameObject.Find("CoM").transform.Rotate(0, Time.deltaTime * 30, 0);
        }
	}
    private void ActivateParking()
    {
		FindObjectOfType<GameplayScript> ().compimg.SetActive (true);		
		parkingImage.fillAmount = 0;
        isReadyTostartParking = true;
		// Setting the vehicle's Rigidbody to kinematic stops physics from moving it during the
		// completion sequence.
		FindObjectOfType<EVP.VehicleController>().gameObject.GetComponent<Rigidbody>().isKinematic = true;
		gameComplete = true;
        FindObjectOfType<GameplayScript>().HideGameButtons();
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(1).gameObject.SetActive(false);
        transform.GetChild(2).gameObject.SetActive(false);
        // The spin runs for these five seconds before the completion screen appears.
        Invoke("GameComplete",5);
    }
    void GameComplete()
    {
        FindObjectOfType<GameplayScript>().ShowGameComplete();
        gameComplete = false;
    }
    void OnTriggerEnter(Collider other)
    {
        // Entries are ignored after completion, so driving back in does not start the fill again.
        if (other.GetComponentInChildren<Collider>().tag.Equals("Player")&&!gameComplete)
        {
            isInParkingPosition = true;
            parkingImage.gameObject.SetActive(true);
            FindObjectOfType<EVP.VehicleCameraController>().smoothFollowSettings.followVelocity = false;            
        }
    }
    void OnTriggerExit(Collider other)
    {
        if(other.GetComponent<Collider>().tag.Equals("Player"))
        {
            isInParkingPosition = false;
            parkingImage.fillAmount = 0;
            parkingImage.gameObject.SetActive(false);
        }
    }
}
