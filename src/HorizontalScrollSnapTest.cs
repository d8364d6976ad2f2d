/*
 * Runs a vehicle selection screen built around a horizontal strip of buttons. The strip wraps
 * around endlessly and snaps to the button nearest a center marker. The zero-based index
 * minbuttonNum holds the current choice and is shared by Update, the arrow handlers, BusStatus,
 * the play handler and the purchase dialogs. Ownership is kept in PlayerPrefs under "Bus{n}Status"
 * keys with n = minbuttonNum + 1, and cash is kept under "UserCash". Store events from Soomla
 * reach UnlockAllEverything, which marks every vehicle as owned. startDrag and endDrag switch
 * Update between following the nearest button and easing the panel toward the chosen one.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Advertisements;


/// <summary>
/// Inspector arrays must line up by index: btn needs at least two entries because Start measures
/// spacing from btn[0] and btn[1], Buses is indexed by minbuttonNum, and the arrow buttons wrap at
/// 9, so ten entries are expected.
/// </summary>
public class HorizontalScrollSnapTest : MonoBehaviour {
	public RectTransform panel;
	public Image[] btn;
	public RectTransform center;
	public GameObject[] Buses;
	private int btnLength;
	/// <summary>
	/// Both arrays are reallocated to btn.Length in Start, so any values set in the inspector are
	/// replaced.
	/// </summary>
	public float[] distance;
	public float[] distPosition;
	public bool dragging = false;
	/// <summary>
	/// Spacing between neighbouring buttons in anchored units, truncated to an int; it is the step
	/// used to wrap buttons around the strip.
	/// </summary>
	private int buttondistance;
	public int minbuttonNum;
	public GameObject watchVideoButton;
	public GameObject watchVideoButtonMain;
	/// <summary>
	/// While true, Update stops moving minbuttonNum to the nearest button.
	/// </summary>
	bool isButtonClicked;
	public GameObject Locked;
	public int[] busPrices;
	public Text BusPriceText;
	public GameObject selectButton;
	public Text carsName;
	public GameObject ownedImage;
	public GameObject demoCoin;
	public Text LevelCompletedText;
	public GameObject BuyDialog;
	public GameObject NotEnoughCashDialog;
	public GameObject ExitDialogue;
	public Text usercash;
	public Animator anim;
	public GameObject unlockAll;

	void Awake()
	{
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
		// Subscribed in Awake, before Start initializes the store, so events raised from that
		// point on reach this instance.
		Soomla.Store.StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
		Soomla.Store.StoreEvents.OnItemPurchased += onItemPurchased;
	}

	void OnDestroy()
	{
		// The store's events are static: a garage left behind by a scene load must not stay subscribed.
		Soomla.Store.StoreEvents.OnSoomlaStoreInitialized -= onSoomlaStoreInitialized;
		Soomla.Store.StoreEvents.OnItemPurchased -= onItemPurchased;
	}

	public void onUnexpectedStoreError(int errorCode)
	{
	}  
	public void onMarketPurchaseCancelled(Soomla.Store.PurchasableVirtualItem pvi){
	}
	public void onRestoreTransactionsFinished(bool success)
	{
	}
	/// <summary>
	/// Starts the lifetime purchase; the unlock itself happens in onItemPurchased when the store
	/// reports success.
	/// </summary>
	public void unlockAllButtonClicked(){

		Soomla.Store.StoreInventory.BuyItem (SoomlaIAPScript.NO_ADS_LIFETIME_PRODUCT_ID);
		Debug.Log ("Inapp Test button clicked : ");
	}

	/// <summary>
	/// Unlocks when the lifetime item is already owned at the moment the store finishes
	/// initializing.
	/// </summary>
	public void onSoomlaStoreInitialized(){
		if(Soomla.Store.StoreInventory.GetItemBalance(SoomlaIAPScript.NO_ADS_LIFETIME_PRODUCT_ID)>0){
			Debug.Log ("Store Initiazlied : ");
			UnlockAllEverything ();

		}
	}
	public void onItemPurchased(Soomla.Store.PurchasableVirtualItem pvi, string payload)
	{
		if (pvi.ItemId.Equals(SoomlaIAPScript.NO_ADS_LIFETIME_PRODUCT_ID))
		{
			Debug.Log (" On Item Purchased : ");
			UnlockAllEverything ();
		}
	}
	/// <summary>
	/// Writes 1 (owned) to Bus1Status through Bus10Status; it does not call PlayerPrefs.Save.
	/// </summary>
	private void Cheat(){
		for (int i = 1; i <= 10; i++)
		{

			PlayerPrefs.SetInt ("Bus" + i + "Status", 1);
		}
	}
	void Start () {
		minbuttonNum = 0;
		btnLength = btn.Length;
		// Sized to btn so that Update can hold one distance per button.
		distance = new float[btnLength];
		distPosition = new float[btnLength];


		anim.SetTrigger ("ZoomIn");
		Debug.LogWarning ("Zoommmmm");
		usercash.text = " "+PlayerPrefs.GetInt ("UserCash", 0);

		PlayerPrefs.GetInt ("Bus1Status", 1);//Inbuilt
		PlayerPrefs.GetInt ("Bus2Status", 0);
		PlayerPrefs.GetInt ("Bus3Status", 0);
		PlayerPrefs.GetInt ("Bus4Status", 0);
		PlayerPrefs.GetInt ("Bus5Status", 0);
		PlayerPrefs.GetInt ("Bus6Status", 0);
		PlayerPrefs.GetInt ("Bus7Status", 0);
		PlayerPrefs.GetInt ("Bus8Status", 0);
		PlayerPrefs.GetInt ("Bus9Status", 0);
		PlayerPrefs.GetInt ("Bus10Status", 0);

		// The static flag on GameConstants keeps the store from being initialized a second time
		// when this scene is loaded again.
		if (!GameConstants.soomlaInit) {
			GameConstants.soomlaInit = true;
			Soomla.Store.SoomlaStore.Initialize(new SoomlaIAPScript());
		}

		// Covers a store that is already initialized with the item owned, so the unlock does not
		// depend on the initialized event.
		if(Soomla.Store.StoreInventory.GetItemBalance(SoomlaIAPScript.NO_ADS_LIFETIME_PRODUCT_ID)>0){
			if (Soomla.Store.SoomlaStore.Initialized)
			{
				UnlockAllEverything();
			}
		}
		// The initial UI shows index 0 as owned, which matches BusStatus treating bus 1 as always
		// owned.
		selectButton.SetActive (true);
		Locked.SetActive (false);
		isButtonClicked = false;
		ownedImage.SetActive (true);
		demoCoin.SetActive (false);
		carsName.text = "4x4 jeep";
		int currentlevel = PlayerPrefs.GetInt ("CurrentLevel", 1);
		int totalLevel = PlayerPrefs.GetInt ("TotalLevels", 30);
		LevelCompletedText.text = currentlevel + "/" + totalLevel + "";

		// Assumes even spacing. For example, buttons at x = 0 and x = 300 give 300, and with ten
		// buttons a wrap moves a button by 3000.
		buttondistance = (int)Mathf.Abs (btn [1].GetComponent<RectTransform> ().anchoredPosition.x - btn [0].GetComponent<RectTransform> ().anchoredPosition.x);

		// Ad readiness is checked once, here; the video buttons are not updated afterwards.
		if (UnityEngine.Advertisements.Advertisement.IsReady ()) {
			watchVideoButton.SetActive (true);
			watchVideoButtonMain.SetActive (true);
		} else {
			watchVideoButton.SetActive (false);
			watchVideoButtonMain.SetActive (false);
		}


		// Caches the interstitial now and shows it one second later through Invoke.
		ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.MainMenu);
		Invoke ("ShowChartboostAd", 1f);

	}

	void ShowChartboostAd()
	{
		ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.MainMenu);
		Debug.Log("Initialized in main menu = " + ChartboostSDK.Chartboost.isInitialized());
		Debug.Log("Has interstitial main menu = " + ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.MainMenu));

	}
	void Update () {
		if (Input.GetKey (KeyCode.Escape)) {
			Application.Quit ();
		}

		for (int i = 0; i < btn.Length; i++) { //Here I set up the distance between each button. 
			// Uses world-space position.x. A positive value means the button lies left of the
			// center marker.
			distPosition [i] = center.GetComponent<RectTransform> ().position.x - btn [i].GetComponent<RectTransform> ().position.x;
			distance [i] = Mathf.Abs (distPosition [i]);
			// A button that drifts past the 1200 threshold is shifted by the full strip length,
			// btnLength × buttondistance, to the other end, so the strip never runs out. The
			// threshold is in world units, while the shift is in anchored units.
			if (distPosition [i] > 1200) { //This is the one that repositions to the left
				float curX = btn [i].GetComponent<RectTransform> ().anchoredPosition.x;
				float curY = btn [i].GetComponent<RectTransform> ().anchoredPosition.y;
				Vector2 newAnchoredPos = new Vector2 (curX + (btnLength * buttondistance), curY);
				btn [i].GetComponent<RectTransform> ().anchoredPosition = newAnchoredPos;
			}
			if (distPosition [i] < -1200) { //This is the one that repositions to the right
				float curX = btn [i].GetComponent<RectTransform> ().anchoredPosition.x;
				float curY = btn [i].GetComponent<RectTransform> ().anchoredPosition.y;
				Vector2 newAnchoredPos = new Vector2 (curX - (btnLength * buttondistance), curY);
				btn [i].GetComponent<RectTransform> ().anchoredPosition = newAnchoredPos;
			}

		}
		// Exact equality in the next loop is valid because minDistance is taken from the same
		// array values. If two buttons tie, the later index wins.
		float minDistance = Mathf.Min (distance);
		for (int a = 0; a < btn.Length; a++) {
			// The selection follows the nearest button only while a drag is in progress; otherwise
			// the arrow buttons set it directly.
			if (minDistance == distance [a] && !isButtonClicked && dragging) {
				minbuttonNum = a;
			}
		}
		// Moving the panel to minus the button's anchored x brings that button to the panel's
		// origin, so the strip eases until the selection is centered.
		if (!dragging) {
			LerptoButton (-btn [minbuttonNum].GetComponent<RectTransform> ().anchoredPosition.x);
			// This runs every frame while not dragging; endDrag hides all models first, so only
			// the selected one is left active.
			Buses [minbuttonNum].SetActive (true);
		}
		// Runs every frame, so the name stays in step with any change to minbuttonNum.
		setCarTexts ();

	}
	/// <summary>
	/// Uses t = deltaTime × 5, which closes a fixed fraction of the remaining gap each frame (about
	/// 8% at 60 fps) and gives an easing-out motion. Lerp clamps t at 1, so a very long frame snaps
	/// the panel straight to the target.
	/// </summary>
	void LerptoButton(float position){
		float newX = Mathf.Lerp (panel.anchoredPosition.x, position, Time.deltaTime * 5f);
		Vector2 newPosition = new Vector2 (newX, panel.anchoredPosition.y);
		panel.anchoredPosition = newPosition;
	}
	public void startDrag(){
		dragging = true;
	}
	/// <summary>
	/// minbuttonNum still holds the last nearest button from the drag, so its lock state is shown
	/// before dragging turns false and Update activates its model.
	/// </summary>
	public void endDrag(){
		hideallBuses ();
		BusStatus (minbuttonNum+1);
		dragging = false;
	}
	private void hideallBuses(){
		foreach (GameObject bus in Buses) {
			bus.SetActive (false);
		}
	}
	/// <summary>
	/// Wraps from 0 to 9 and assumes ten vehicles, whatever the length of btn.
	/// </summary>
	public void LeftButtonDown()
		{
		minbuttonNum--;
		isButtonClicked = false;
			if (minbuttonNum < 0) {
				minbuttonNum = 9;
			}
		hideallBuses ();
		Buses [minbuttonNum].SetActive (true);
			BusStatus (minbuttonNum+1);

	}
	public void LeftButtonUp(){
		
	}
	public void RightButtonDown(){
		minbuttonNum++;
		if (minbuttonNum > 9) {
			minbuttonNum = 0;
		}
		hideallBuses ();
		Buses [minbuttonNum].SetActive (true);
		isButtonClicked = false;
		BusStatus (minbuttonNum+1);


	}
	public void RightButtonUp(){
		

	}
	/// <summary>
	/// busNumber is 1-based, and bus 1 is always shown as owned. A missing key reads as 0, which
	/// means locked, and the price is taken from busPrices[busNumber - 2], so bus 3 shows
	/// busPrices[1]. A status other than 0 or 1 leaves the UI as it is.
	/// </summary>
	private void BusStatus(int busNumber){
		if (busNumber != 1) {
			int status = PlayerPrefs.GetInt ("Bus" + busNumber + "Status");
			if (status == 0) { //Not Bought//Locked
				print (PlayerPrefs.GetInt ("Bus" + busNumber + "Status"));
				Locked.SetActive (true);
				selectButton.SetActive (false);
				ownedImage.SetActive (false);
				demoCoin.SetActive (true);
				BusPriceText.text = "" + busPrices [busNumber-2];
			} else if (status == 1) {//Owned
				print (PlayerPrefs.GetInt ("Bus" + busNumber + "Status"));
				HideLockAndResetPriceAfterInApp ();
			} 
		} else if(busNumber ==1) {
			HideLockAndResetPriceAfterInApp ();
		}
	}
	/// <summary>
	/// Order matters: the ownership keys are written first, then the UI is reset, and only after
	/// that is the current selection re-checked against the new keys.
	/// </summary>
	public void UnlockAllEverything(){
		Cheat ();
		HideLockAndResetPriceAfterInApp ();
		if(Soomla.Store.StoreInventory.GetItemBalance(SoomlaIAPScript.NO_ADS_LIFETIME_PRODUCT_ID)>0){
			BusStatus (minbuttonNum+1);
		}
		if (unlockAll) {
			unlockAll.SetActive (false);
		} else if (unlockAll != null) {
			GameObject.Find ("UnlockAll").SetActive (false);
		}
	}
	/// <summary>
	/// Puts the panel into its owned state: coin hidden, owned badge shown, lock hidden, select
	/// button shown and price cleared.
	/// </summary>
	private void HideLockAndResetPriceAfterInApp(){


		print ("calllllslslslslslls");

		if (demoCoin) {
			demoCoin.SetActive (false);
		} else if (demoCoin != null) {
			GameObject.Find ("coinImage").SetActive (false);
		}
		if (ownedImage) {
			ownedImage.SetActive (true);
		} else if (ownedImage != null) {
			GameObject.Find ("owned").SetActive (true);
		}
		if (Locked) {
			Locked.SetActive (false);
		} else if (Locked != null) {
			GameObject.Find ("locked").SetActive (false);
		}
		if (selectButton) {
			selectButton.SetActive (true);
		} else if (selectButton != null) {
			GameObject.Find ("play").SetActive(true);
		}
		if (BusPriceText) {
			BusPriceText.text = "";
		} else if (BusPriceText != null) {
			GameObject.Find ("BusPrice").GetComponent<Text>().text = "";
		}

	}
	/// <summary>
	/// Maps an index to a display name; an index outside 0–9 leaves the text unchanged.
	/// </summary>
	public void setCarTexts(){
		if (minbuttonNum == 0) {
			carsName.text = "4X4 Jeep";
		}
		if (minbuttonNum == 1) {
			carsName.text = "Cargo Truck";
		}
		if (minbuttonNum == 2) {
			carsName.text = "Six Wheeler";
		}
		if (minbuttonNum == 3) {
			carsName.text = "Raid Truck";
		}
		if (minbuttonNum == 4) {
			carsName.text = "4x4 S.U.V";
		}
		if (minbuttonNum == 5) {
			carsName.text = "Army Truck";
		}
		if (minbuttonNum == 6) {
			carsName.text = "Army 6x6";
		}
		if (minbuttonNum == 7) {
			carsName.text = "Offroad Jeep";
		}
		if (minbuttonNum == 8) {
			carsName.text = "New Truck";
		}
		if (minbuttonNum == 9) {
			carsName.text = "City Bus";
		}
	}
	/// <summary>
	/// Index 0 can always be played, even when its key reads 0. SelectedBus is stored 1-based for
	/// the gameplay scene.
	/// </summary>
	public void playButtonClicked(){
		int busStatus = PlayerPrefs.GetInt ("Bus" + (minbuttonNum+1) + "Status");
		if(busStatus == 1 || minbuttonNum ==0){
		print ("playButtonClicked and bus "+minbuttonNum);
		PlayerPrefs.SetInt ("SelectedBus", minbuttonNum+1);
		GameObject.Find ("Loading").GetComponent<Image>().enabled= true;
		Application.LoadLevel ("ModeSelection");
		}
	}
	/// <summary>
	/// The price index minbuttonNum + 1 - 2 equals minbuttonNum - 1, the same slot BusStatus shows;
	/// for example, index 4 (bus 5) reads busPrices[3].
	/// </summary>
	public void UnlockedButtonClicked(){
		print ("unlocked Clicked"+busPrices[minbuttonNum+1-2]);
		int usercash = PlayerPrefs.GetInt ("UserCash", 0);
		if(usercash >= busPrices[minbuttonNum+1 - 2] ){
		BuyDialog.SetActive (true);
			HideLockedButtons ();
		}else{
			NotEnoughCashDialog.SetActive (true);
			HideLockedButtons ();
		}
	}
	/// <summary>
	/// The lock is hidden while either dialog is open; the No and OK handlers show it again.
	/// </summary>
	private void HideLockedButtons(){
		Locked.SetActive (false);
	}
	public void OkButtonNotEnoughCash(){
		NotEnoughCashDialog.SetActive (false);
		ShowLockedButtons ();
	}
	public void NoButtonClickedBuyDialog(){
		BuyDialog.SetActive (false);
		ShowLockedButtons ();
	}
	/// <summary>
	/// Marks the vehicle owned, subtracts the price shown in BusStatus and saves, so both ownership
	/// and cash survive a restart.
	/// </summary>
	public void YesButtonClickedBuyDialog(){
		BuyDialog.SetActive (false);
		PlayerPrefs.SetInt ("Bus" + (minbuttonNum + 1) + "Status", 1);
		int usercash = PlayerPrefs.GetInt ("UserCash");
		usercash -= busPrices [minbuttonNum + 1 - 2];
		PlayerPrefs.SetInt ("UserCash",usercash);
		PlayerPrefs.Save ();
		this.usercash.text = usercash +""; 
		BusPriceText.text = "";
		demoCoin.SetActive (false);
		selectButton.SetActive (true);
		ownedImage.SetActive (true);
	}

	private void ShowLockedButtons(){
		Locked.SetActive (true);
	}
	public void QuitConfirm(){
		Application.Quit ();
	}
	public void CloseQuit(){
		ExitDialogue.SetActive (false);
	}
	public void QuitButtonClicked(){
		ExitDialogue.SetActive (true);
	}
	public void LikeButtonClicked(){
		Application.OpenURL ("market://details?id=com.samplestudio.parking.obstacle.course");
	}
	public void MoreAppsButtonClicked(){
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Sample+Studio");
	}
	/// <summary>
	/// Adds 500 to the cash and updates the label before Advertisement.Show is called, without
	/// waiting for the ad to end.
	/// </summary>
	public void VideoButtonClicked(){
		if (UnityEngine.Advertisements.Advertisement.IsReady ()) {
			int cash = PlayerPrefs.GetInt ("UserCash");
			cash += 500;
			PlayerPrefs.SetInt ("UserCash", cash);
			usercash.text = cash +"";
			Advertisement.Show ();
		}

	}
}
