using UnityEngine;

public class FinalSceneAds : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Ads run only without purchased ad removal, and never on the first final-scene visit,
		// because the end of Start clears that flag.
		if(!PlayerPrefsX.GetBool("unlock_remove_ads") && !GameManager.Instance.isfirsttimeAdd)
		{
		// Admob interstatial ads
			if (GameManager.Instance.SelSceneAdsCounter%2==0) {
				AdsHandler.Instance.InitializeAdmobInterstitial();
				AdsHandler.Instance.ShowChartboost();
			}else{
				AdsHandler.Instance.ShowAdmobInterstitial ();
			}

			// Advances only when an ad was eligible, so the alternation skips ad-free visits.
			GameManager.Instance.SelSceneAdsCounter++;
		}
		GameManager.Instance.isfirsttimeAdd=false;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
