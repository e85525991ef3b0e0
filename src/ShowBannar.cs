using UnityEngine;
using GoogleMobileAds.Api;

public class ShowBannar : MonoBehaviour {

	private BannerView bannerView;

	// Use this for initialization
	void Start () {

		banner();

	}

	private void banner(){
		string adUnitId = "YOUR_ADMOB_BANNER_UNIT_ID";

		// Create a banner at the bottom of the screen.
		bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);

		// Create an ad request.
		AdRequest request = new AdRequest.Builder()
			.AddTestDevice("SIMULATOR") 
			.Build();

		// Load the banner with the request.
		if(!Debug.isDebugBuild) bannerView.LoadAd(request);
	}

	void OnDestroy () {
		if (null != bannerView) bannerView.Destroy();
	}
}
