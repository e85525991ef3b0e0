using UnityEngine;

// インタースティシャルのアドモブ版。
class ADman_AdMobInterstitial : IADman
{
	// アドモブの情報
	private string AdUnitID = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID"; // ※広告IDはAdMobで取得した広告IDに変更する
	// 広告
	private GoogleMobileAds.Api.InterstitialAd InterstitialAd;

	public ADman_AdMobInterstitial(){
		InterstitialAd = new GoogleMobileAds.Api.InterstitialAd(AdUnitID);
		Load();
	}

	// 広告の読込
	public void Load()
	{
		if (!InterstitialAd.IsLoaded())
		{
			Debug.Log ("InterstitialLoad AdMob start");
			InterstitialAd.LoadAd(new GoogleMobileAds.Api.AdRequest.Builder().Build());
		}
	}

	// 広告のロード確認
	public bool IsLoaded(){
		return InterstitialAd.IsLoaded();
	}

	// 広告を再生する
	public void Play(){
		Debug.Log ("PlayInterstitial AdMob start");
		if (InterstitialAd.IsLoaded()) {
			InterstitialAd.Show ();
		}
	}
}
