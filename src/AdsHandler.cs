using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// A plain class rather than a component, so one instance and its flags persist for the whole
/// process.
/// </summary>
public class AdsHandler {

	//Singlton
	private static AdsHandler instance;

	//to check first time number of code has executed
	public bool FirstTimeFlag;
	#region Assign Keys
	//Assign Keys
	public string lcHeyzapAndAdmobScene;
	public string lcCbAndLBIntstlScene;
	public string lcLeadboltAlertScene;
	
	//IP keys
	public string lcIPAdmobBanner; // admob key for banner
	public string lcIPAdmobIntstl; // admob key for interstitial
	
	public string lcIPCbAppId; // Chartboost App Id
	public string lcIPCbSigId; // Chartboost Sig Id
	
	public string lcIPLbAlert; // leadboat alert id
	public string lcIPLbIntstl; // leadboat Intstl id

	public string lcIPFlurry; // Flurry id

	//GP keys
	public string lcGPAdmobBanner; // admob key for banner
	public string lcGPAdmobIntstl; // admob key for interstitial
	
	public string lcGPCbAppId; // Chartboost App Id
	public string lcGPCbAppSig; // Chartboost Sig Id
	
	public string lcGPLbAlert; // leadboat alert id
	public string lcGPLbIntstl; // leadboat Intstl id
	
	public string lcGPFlurry; // Flurry id

	//Heyzap keys
	public string lcHeyzapPubId; // Pub id
	#endregion
	
	//Declaring gaVarClass reference
	public GoogleAnalyticsV3 lcGoogleAnalytics;
	
	// variables shuffles and decide ads displays getter setters
	#region Shuffleing Ads logic variables
	//variable to decide CbAndLBIntstlScene shuffling logic
	public bool FirstSceneAdsShuffle;
	public bool FirstSceneAdsFlag;
	
	//variable to decide HeyzapAndAdmobScene shuffling logic
	public bool LastSceneAdsShuffle;
	public bool LastSceneAdsFlag;
	#endregion
	
	#region Ads varibale decalaration
	//banner and Interstitial ad declaration
	private BannerView banner;
	public InterstitialAd interstitial;
	
	//variables to decalre Leadboat Alert
	public AndroidJavaClass adsClass;
	public AndroidJavaObject adsInstance;
	public AndroidJavaObject adsObject;
	#endregion
	
	#region Singlton Implementation
	private AdsHandler() {
		
	}
	
	public static AdsHandler Instance {
		get {
			
			// Created lazily on first access. Every later access returns the same object.
			if(instance == null ) {
				instance = new AdsHandler();
			}
			
			return instance;
		}
	}
	
	private void Start() {
		
	}
	
	private void Update() {
		
	}
	#endregion

	#region Public Functions
	public void InitializeAds() {
		// With remove-ads unlocked no ad SDK starts and the banner stays null, which
		// HideAdmobBanner allows for. Analytics still starts below.
		if(!PlayerPrefsX.GetBool("unlock_remove_ads") ) {

		 		InitializeHeyzap();

		 		InitializeChartboost();

		 		InitializeAdmobBanner();

		 		InitializeAdmobInterstitial();

		 		InitializeFlurry();

				loadAndroidNative();

		}
		
		// lcGoogleAnalytics must be assigned before this call. AdsController does that just before
		// InitializeAds.
		StartGoogleAnalyticSession();
		
	}
	//-----------------------------------Heyzap----------------------
	private void InitializeHeyzap() {
		HeyzapAds.start(lcHeyzapPubId, HeyzapAds.FLAG_NO_OPTIONS);
	}
	
	public void ShowHeyzap() {
			HZInterstitialAd.show("default");
	}
	//--------------------------------------------------------------
	
	//----------------------------Chartboost------------------------
	private void InitializeChartboost() {
		ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
	}
	
	public void ShowChartboost() {
		ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
	}
	//--------------------------------------------------------------
	
	//------------------------Admob---------------------------------
	public void InitializeAdmobBanner() { 
		// Every platform other than the iPhone player, including the editor, gets the GP key.
		string adUnitId = Application.platform == RuntimePlatform.IPhonePlayer ? lcIPAdmobBanner : lcGPAdmobBanner; 
		
		banner = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);
		AdRequest request = createAdRequest();
		banner.LoadAd(request);
		banner.Show();	
	}
	
	public void HideAdmobBanner() {
		if (banner != null) {
			banner.Hide();	
		}
	}
	
	public void ShowAdmobBanner() {
		banner.Show();	
	}
	
	public void InitializeAdmobInterstitial() {
		string adUnitId = Application.platform == RuntimePlatform.IPhonePlayer ? lcIPAdmobIntstl : lcGPAdmobIntstl; 
		
		// The held interstitial is destroyed before it is replaced, so each call leaves exactly
		// one loaded request.
		if (interstitial != null) {
			interstitial.Destroy();
		}
		interstitial = new InterstitialAd(adUnitId);
		AdRequest request = createAdRequest();
		interstitial.LoadAd(request);	
	}
	
	public void ShowAdmobInterstitial() {
		interstitial.Show();			
	}
	
	private AdRequest createAdRequest() {
		return new AdRequest.Builder ().Build ();
	}

	#endregion
	
	#region flurry
	private void InitializeFlurry() {
		// Same platform rule as AdMob: IP key on iPhone, GP key everywhere else.
		FlurryAgent.Instance.onStartSession(Application.platform == RuntimePlatform.IPhonePlayer ? lcIPFlurry : lcGPFlurry);
	}
	//------------------------------------------------------------------------
	
	//-------------------------Leadboat---------------------------------------
	public void ShowLeadboltAlert() {
		// The bridge is looked up again on every call. Off Android adsObject is never set, so
		// nothing is shown.
		loadAndroidNative();
		if (adsObject != null) {
			// Only the GP Leadbolt IDs are passed. The IP ones are not read in this class.
			adsObject.Call("showAlert",new object[] {lcGPLbAlert});
		}
	}
	
	public void ShowLeadboltInterstitial() {
		loadAndroidNative();
		if (adsObject != null) {
			adsObject.Call("showLeadBoltInterstitial",new object[] {lcGPLbIntstl});
		}
	}
	
	public void loadAndroidNative() {
		// The Leadbolt bridge is an Android library: off Android there is nothing to load.
		if (Application.platform != RuntimePlatform.Android) {
			return;
		}
		// LOAD ECLIPSE JAR FILE
		Debug.Log("LOAD ECLIPSE JAR FILE");
		adsClass = new AndroidJavaClass("com.zalvozo.androidlib.AdsClass");
		adsInstance = adsClass.CallStatic<AndroidJavaObject>("instance");
		// The static field is read after instance() has been called, so it holds whatever that
		// call left there.
		adsObject = adsClass.GetStatic<AndroidJavaObject>("_instance");
	}
	//------------------------------------------------------------------------

	#endregion
	
	#region Google Analytics
	
	public void StartGoogleAnalyticSession() {
		lcGoogleAnalytics.StartSession();
	}
	
	public void EndGoogleAnalyticSession() {
		lcGoogleAnalytics.Dispose();
	}
	
	public void LogScreenGoogleAnalytic(string screenName) {
		lcGoogleAnalytics.LogScreen(screenName);
		lcGoogleAnalytics.SetOnTracker(Fields.SCREEN_NAME, screenName);
	}
	
	public void LogEventGoogleAnalytic(string eventName) {
		// All events share the "ButtonTap" category. The name becomes the action.
		lcGoogleAnalytics.LogEvent(new EventHitBuilder()
		                 .SetEventCategory("ButtonTap")
		                 .SetEventAction (eventName));
	}
	#endregion
	#region More Fun Classes
	public void LoadPlumMoreFun() {
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Sample+Games");
	}
	
	public void LoadZalvozoMoreFun() {
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
	}
	
	#endregion
}
