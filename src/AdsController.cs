using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Per-scene bridge that copies the inspector settings into the AdsHandler singleton on every
/// Start, then picks the ad for the scene just loaded.
/// </summary>
public class AdsController : MonoBehaviour {

	public GoogleAnalyticsV3 GoogleAnalytics;
	
	public string HeyzapAndAdmobScene = string.Empty; // scene name to show heyzap and admob interstitial
	public string CbAndLBIntstlScene = string.Empty;	// Scene name to show chartboost and leadboat interstitial
	public string LeadboltAlertScene = string.Empty;	// scene name to show leadboat alert : only once called here

	#region IP Keys
	//IP keys
	public string IPAdmobBanner="YOUR_IP_ADMOB_BANNER_ID"; // admob key for banner
	public string IPAdmobIntstl="YOUR_IP_ADMOB_INTERSTITIAL_ID"; // admob key for interstitial

	public string IPCbAppId="YOUR_IP_CHARTBOOST_APP_ID"; // Chartboost App Id
	public string IPCbSigId="YOUR_IP_CHARTBOOST_APP_SIGNATURE"; // Chartboost Sig Id

	public string IPLbAlert="YOUR_IP_LEADBOLT_ALERT_ID"; // leadboat alert id
	public string IPLbIntstl="YOUR_IP_LEADBOLT_INTERSTITIAL_ID"; // leadboat Intstl id

	public string IPFlurry="YOUR_IP_FLURRY_API_KEY"; // Flurry id
	#endregion

	#region GP Keys
	//GP keys
	public string GPAdmobBanner="YOUR_GP_ADMOB_BANNER_ID"; // admob key for banner
	public string GPAdmobIntstl="YOUR_GP_ADMOB_INTERSTITIAL_ID"; // admob key for interstitial
	
	public string GPCbAppId="YOUR_GP_CHARTBOOST_APP_ID"; // Chartboost App Id
	public string GPCbAppSig="YOUR_GP_CHARTBOOST_APP_SIGNATURE"; // Chartboost Sig Id
	
	public string GPLbAlert="YOUR_GP_LEADBOLT_ALERT_ID"; // leadboat alert id
	public string GPLbIntstl="YOUR_GP_LEADBOLT_INTERSTITIAL_ID"; // leadboat Intstl id
	
	public string GPFlurry="YOUR_GP_FLURRY_API_KEY"; // Flurry id
	#endregion
	
	//Heyzap keys
	public string HeyzapPubId="YOUR_HEYZAP_PUBLISHER_ID"; // Pub id

	// Use this for initialization
	void Start () {
		
		// Missing scene names are only logged and setup carries on, so a blank name just means
		// that scene's ad branch is never reached.
		if(CbAndLBIntstlScene == string.Empty || HeyzapAndAdmobScene ==string.Empty || LeadboltAlertScene ==string.Empty) {
			Debug.LogError("Please add scene names in ads object inspecter view ******");
		}
		
		//mapping scene name to ads hendler
		AdsHandler.Instance.lcHeyzapAndAdmobScene = HeyzapAndAdmobScene;
		AdsHandler.Instance.lcCbAndLBIntstlScene = CbAndLBIntstlScene;
		AdsHandler.Instance.lcLeadboltAlertScene = LeadboltAlertScene;
		
		//mapping IP Keys to Ads Handler
		AdsHandler.Instance.lcIPAdmobBanner = IPAdmobBanner;
		AdsHandler.Instance.lcIPAdmobIntstl = IPAdmobIntstl;
		AdsHandler.Instance.lcIPCbAppId = IPCbAppId;
		AdsHandler.Instance.lcIPCbSigId = IPCbSigId;
		AdsHandler.Instance.lcIPLbAlert = IPLbAlert;
		AdsHandler.Instance.lcIPLbIntstl = IPLbIntstl;
		AdsHandler.Instance.lcIPFlurry = IPFlurry;
		
		//mapping GP Keys to Ads Handler
		AdsHandler.Instance.lcGPAdmobBanner = GPAdmobBanner;
		AdsHandler.Instance.lcGPAdmobIntstl = GPAdmobIntstl;
		AdsHandler.Instance.lcGPCbAppId = GPCbAppId;
		AdsHandler.Instance.lcGPCbAppSig = GPCbAppSig;
		AdsHandler.Instance.lcGPLbAlert = GPLbAlert;
		AdsHandler.Instance.lcGPLbIntstl = GPLbIntstl;
		AdsHandler.Instance.lcGPFlurry = GPFlurry;
		AdsHandler.Instance.lcHeyzapPubId = HeyzapPubId;
		
		// AdsHandler is a static singleton that outlives scene loads. The keys are re-copied on
		// every Start, but the SDKs and the analytics reference are set only by the first
		// controller to run.
		if(!AdsHandler.Instance.FirstTimeFlag) {
			AdsHandler.Instance.lcGoogleAnalytics = GoogleAnalytics;
			AdsHandler.Instance.InitializeAds();
			AdsHandler.Instance.FirstTimeFlag = true;
		}
		
		//for enter nor exit screen
		if(Application.loadedLevelName == CbAndLBIntstlScene){
			
			//for enter or exit
			if(AdsHandler.Instance.FirstSceneAdsFlag) {
				
				// The flags default to false, so visits cycle in threes: the first shows nothing
				// and sets the flag, the second shows Leadbolt, the third shows Chartboost and
				// clears both flags.
				if(!AdsHandler.Instance.FirstSceneAdsShuffle) {
					AdsHandler.Instance.ShowLeadboltInterstitial();
					AdsHandler.Instance.FirstSceneAdsShuffle = !AdsHandler.Instance.FirstSceneAdsShuffle;
				} else {
					AdsHandler.Instance.ShowChartboost();
					AdsHandler.Instance.FirstSceneAdsFlag = !AdsHandler.Instance.FirstSceneAdsFlag;
					AdsHandler.Instance.FirstSceneAdsShuffle = !AdsHandler.Instance.FirstSceneAdsShuffle;
				}
				
			} else {
				
				AdsHandler.Instance.FirstSceneAdsFlag = !AdsHandler.Instance.FirstSceneAdsFlag;
				
			}
			
		} else if(Application.loadedLevelName == HeyzapAndAdmobScene){
			
			//for enter or exit
			if (AdsHandler.Instance.LastSceneAdsFlag) {
				
				// Same three-visit cycle: nothing, then Heyzap, then the AdMob interstitial.
				if(!AdsHandler.Instance.LastSceneAdsShuffle) {
					// A fresh AdMob interstitial is requested one visit before it is shown at the
					// next branch.
					AdsHandler.Instance.InitializeAdmobInterstitial();
					AdsHandler.Instance.ShowHeyzap();
					AdsHandler.Instance.LastSceneAdsShuffle = !AdsHandler.Instance.LastSceneAdsShuffle;
				} else {
					AdsHandler.Instance.ShowAdmobInterstitial();
					AdsHandler.Instance.LastSceneAdsFlag = !AdsHandler.Instance.LastSceneAdsFlag;
					AdsHandler.Instance.LastSceneAdsShuffle = !AdsHandler.Instance.LastSceneAdsShuffle;
				}
				
			} else {
				
				AdsHandler.Instance.LastSceneAdsFlag = !AdsHandler.Instance.LastSceneAdsFlag;
				
			}
			
		} else if(Application.loadedLevelName == LeadboltAlertScene){
			
			// This scene shows the Leadbolt alert on every load, with no alternation.
			AdsHandler.Instance.ShowLeadboltAlert();
			
		}
		
	}

	/// <summary>
	/// This uses the same flags as Start, so manual calls and scene loads advance one shared cycle.
	/// </summary>
	public static void showChartboostAndLeadboltManually() {

		//for enter or exit
		if(AdsHandler.Instance.FirstSceneAdsFlag) {
			
			if(!AdsHandler.Instance.FirstSceneAdsShuffle) {
				AdsHandler.Instance.ShowLeadboltInterstitial();
				AdsHandler.Instance.FirstSceneAdsShuffle = !AdsHandler.Instance.FirstSceneAdsShuffle;
			} else {
				AdsHandler.Instance.ShowChartboost();
				AdsHandler.Instance.FirstSceneAdsFlag = !AdsHandler.Instance.FirstSceneAdsFlag;
				AdsHandler.Instance.FirstSceneAdsShuffle = !AdsHandler.Instance.FirstSceneAdsShuffle;
			}
			
		} else {
			
			AdsHandler.Instance.FirstSceneAdsFlag = !AdsHandler.Instance.FirstSceneAdsFlag;
			
		}
	}

	/// <summary>
	/// This shares the LastScene flags with Start, so manual calls count as visits to that cycle.
	/// </summary>
	public static void showAdmobAndHeyzapManually() {
		//for enter or exit
		if (AdsHandler.Instance.LastSceneAdsFlag) {
			
			if(!AdsHandler.Instance.LastSceneAdsShuffle) {
				AdsHandler.Instance.InitializeAdmobInterstitial();
				AdsHandler.Instance.ShowHeyzap();
				AdsHandler.Instance.LastSceneAdsShuffle = !AdsHandler.Instance.LastSceneAdsShuffle;
			} else {
				AdsHandler.Instance.ShowAdmobInterstitial();
				AdsHandler.Instance.LastSceneAdsFlag = !AdsHandler.Instance.LastSceneAdsFlag;
				AdsHandler.Instance.LastSceneAdsShuffle = !AdsHandler.Instance.LastSceneAdsShuffle;
			}
			
		} else {
			
			AdsHandler.Instance.LastSceneAdsFlag = !AdsHandler.Instance.LastSceneAdsFlag;
			
		}
	}
	public static void showLeadboltAlertManually() {
		AdsHandler.Instance.ShowLeadboltAlert();
	}
}
