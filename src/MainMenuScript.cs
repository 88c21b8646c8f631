/*
 * Runs the main menu. On start it hides the help, exit and rating panels, counts launches in
 * PlayerPrefs to show the rating panel every seventh launch, and shows AdMob ads through
 * AdsHandler unless ads were removed. isMainMenuEnable works as a modal lock: while the exit or
 * rating panel is up, the race, help and remove-ads buttons do nothing until a panel button clears
 * it. OnEnable starts the in-app billing client, queries the product list and subscribes the
 * handlers that OnDisable removes; a found or bought unlock_remove_ads product sets the saved flag
 * and hides the banner.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MainMenuScript : MonoBehaviour {

	private GameObject helpScreen;
	private GameObject ExitDialog;
	private bool isMainMenuEnable;
	private GameObject RateUs;

	void Start () {

		// GameObject.Find only returns active objects, so the panels must be active in the scene
		// when this runs; each is deactivated right after it is found.
		helpScreen=GameObject.Find("HelpScreen");
		helpScreen.SetActive (false);

		ExitDialog=GameObject.Find("ExitDialog");
		RateUs=GameObject.Find("RateUs");

		isMainMenuEnable=true;
		ExitDialog.SetActive (false);
		RateUs.SetActive (false);
		// The counter is raised before the test, so with no saved value the first launch stores 1,
		// and the panel appears when the stored count reaches 7, 14, 21 and so on.
		int dialogCounter = PlayerPrefs.GetInt("rating_dialog", 0);
		PlayerPrefs.SetInt("rating_dialog", dialogCounter+1);

		if(PlayerPrefs.GetInt("rating_dialog", 0)%7 == 0)
		{
			RateUs.SetActive(true);
			isMainMenuEnable=false;
		}

		// SelSceneAdsCounter alternates the path: on even counts (0, 2, ...) a new interstitial is
		// created and requested before Show, and on odd counts Show is called on the one
		// AdsHandler already holds.
		if(!PlayerPrefsX.GetBool("unlock_remove_ads") && !GameManager.Instance.isfirsttimeAdd)
		{
			
			if(GameManager.Instance.SelSceneAdsCounter % 2 == 0) {
				
				AdsHandler.Instance.InitializeAdmobInterstitial();
				AdsHandler.Instance.ShowAdmobInterstitial();
				
			} else {
				
				AdsHandler.Instance.ShowAdmobInterstitial();
			}
			
			GameManager.Instance.SelSceneAdsCounter++;
			AdsHandler.Instance.ShowAdmobBanner();
			
		}
		
	}
	void Update(){

		// Escape is the Android back key; it opens the exit dialog and locks the menu buttons
		// until No is pressed.
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKey (KeyCode.Escape) ) {
				ExitDialog.SetActive(true);
				isMainMenuEnable=false;
			}
		}

	}

	public void RaceBtnUp(){
		if (isMainMenuEnable) {
			Application.LoadLevel (1);
		}
	}

	public void HelpBtnUp(){
		if (isMainMenuEnable) {
			helpScreen.SetActive (true);
		}

	}
	public void HideHelpScreen(){
		helpScreen.SetActive (false);
	}

	public void YesButtonUp(){
		
		Application.Quit();
		
	}
	
	public void NoButtonUp(){
		ExitDialog.SetActive(false);
		isMainMenuEnable = true;
	}

	//added for ratings
	public void SendEmail(){
		// Closing the rating panel unlocks the menu before the mail client is opened.
		isMainMenuEnable = true;
		RateUs.SetActive(false);

		string email = "feedback@studio.example";
		string subject = MyEscapeURL("Feeback");
		string body = MyEscapeURL("");

		
		Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
	}
	
	/// <summary>
	/// EscapeURL encodes spaces as '+', but mailto links expect %20 for spaces, so each '+' is
	/// replaced.
	/// </summary>
	string MyEscapeURL (string url)
	{
		return WWW.EscapeURL(url).Replace("+","%20");
	}

	public void RateUsBtn(){
		isMainMenuEnable = true;
		RateUs.SetActive(false);
		// The local date and time are stored as text, in the format of the current culture.
		PlayerPrefs.SetString("RatingDate", System.DateTime.Now.ToString());
		
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.dirtbike.parking");
	}

	/// <summary>
	/// OnEnable runs every time the object is enabled, so billing is initialized and the inventory
	/// queried on each enable; every handler added here is removed one for one in OnDisable.
	/// </summary>
	private void OnEnable(){
		Debug.Log("OnEnable called..!");
		GoogleIAB.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY"); 
		
		GoogleIAB.queryInventory(AppConstants.productList);
		
		// Listen to all events for illustration purposes
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}
	
	
	private void OnDisable (){
		Debug.Log("OnDisable called..!");
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;    
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}
	
	
	private void billingSupportedEvent()	{
		Debug.Log("**** billingSupportedEvent******");
	}
	
	
	private void billingNotSupportedEvent( string error )	{
		Debug.Log("**** billingNotSupportedEvent**** " + error);
	}


	/// <summary>
	/// Any owned unlock_remove_ads product in the inventory calls remove_ads, so a past purchase
	/// turns ads off again after the query even when the saved flag is absent.
	/// </summary>
	private void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )	{
		Debug.Log( string.Format("**** queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		for(int i=0; i< purchases.Count;i++)
		{
			if(purchases[i].productId.Equals("unlock_remove_ads"))
			{
				Debug.Log("Product Name--"+purchases[i].productId);
				remove_ads();
			}
		}
	}
	
	private void queryInventoryFailedEvent( string error )	{
		Debug.Log("**** queryInventoryFailedEvent: " + error) ;
	}
	
	private void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature ) {
		Debug.Log( "**** purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
	}
	
	/// <summary>
	/// Only unlock_remove_ads is handled; any other product is ignored.
	/// </summary>
	private void purchaseSucceededEvent( GooglePurchase purchase )	{
		if(purchase.productId.Equals("unlock_remove_ads"))
		{
			remove_ads();
		}	
	}
	
	private void purchaseFailedEvent( string error )	{
		Debug.Log("**** purchaseFailedEvent: " + error) ;
	}
	
	
	private void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log("**** consumePurchaseSucceededEvent: " + purchase) ;
	}
	
	private void consumePurchaseFailedEvent( string error )
	{
		Debug.Log("**** consumePurchaseFailedEvent: " + error) ;
	}

	/// <summary>
	/// Blocked while a modal panel is open; the outcome arrives later through
	/// purchaseSucceededEvent or purchaseFailedEvent.
	/// </summary>
	public void RemoveAdsUp(){
		if (isMainMenuEnable) {
			GoogleIAB.purchaseProduct("unlock_remove_ads"); 
		}
		
	}
	
	/// <summary>
	/// The saved flag makes InitializeAds and the Start checks in the menu and selection scripts
	/// skip ads from then on; the banner already on screen is hidden directly.
	/// </summary>
	public void remove_ads()
	{
		PlayerPrefsX.SetBool ("unlock_remove_ads", true);
		
		AdsHandler.Instance.HideAdmobBanner();
		
	}
}
