/*
 * Drives the single shared AdMob rewarded-video object and reports the outcome through the static
 * Played and Result flags, which RewardVideoManager.Update polls. The constructor wires the event
 * handlers only once, because the ad object is static, and then requests an ad. Load and Play each
 * clear both flags before a new request or show. OnAdClosed raises Played and OnAdRewarded raises
 * Result, so the poller sees a finished viewing as Played true and a rewarded one as Result true
 * as well.
 */
using UnityEngine;
using System;

// リワードの特殊版。作りが違う(意味的にも)ので、継承した。
class ADman_AdMobRewardVideo : IADman
{
	// アドモブの情報
	private string AdUnitID = "YOUR_ADMOB_REWARD_UNIT_ID"; // ※広告IDはAdMobで取得した広告IDに変更する
	// 広告
	private static GoogleMobileAds.Api.RewardBasedVideoAd RewardAd;
	/// <summary>
	/// Set only by OnAdClosed. It is cleared by Play, and by Load when no ad is loaded.
	/// RewardVideoManager reads it every frame while AdMob is selected.
	/// </summary>
	public static bool Played  = false;
	/// <summary>
	/// True only once the reward event has fired since the last reset. The poller reads it in the
	/// same frame it sees Played, so a reward arriving after that read is not counted.
	/// </summary>
	public static bool Result  = false;

	public ADman_AdMobRewardVideo(){
		// The null check keeps a second instance from subscribing the handlers again, which would
		// make each handler run twice per event.
		if (RewardAd == null) {
			// 広告のイベントコントローラ
			RewardAd = GoogleMobileAds.Api.RewardBasedVideoAd.Instance;
			RewardAd.OnAdLoaded +=  OnAdLoaded; // 実行したいメソッドを登録
			RewardAd.OnAdFailedToLoad += OnAdLoadFailed;
			RewardAd.OnAdStarted  += OnAdStarted ;
			RewardAd.OnAdClosed += OnAdClosed;
			RewardAd.OnAdRewarded += OnAdRewarded;
			RewardAd.OnAdLeavingApplication += OnAdLeavingApp;
		}
		Load();
	}

	// 広告の読込
	public void Load()
	{
		// 広告が無い時
		if (!RewardAd.IsLoaded())
		{
			// Reached only when no ad is loaded, so calling Load repeatedly does not replace an ad
			// that is already ready.
			Debug.Log ("RewardLoad AdMob start");
			// これまでの決定をリセット
			Played  = false;
			Result  = false;

			// 広告リクエストを作る
			GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder()
				.Build();

			RewardAd.LoadAd(request, AdUnitID);
		}
	}
	// 広告のロード確認
	public bool IsLoaded(){
		if(RewardAd.IsLoaded()) {
			Debug.Log ("IsLoaded AdMob true");
			return true;
		} else {
			Debug.Log ("IsLoaded AdMob false");
			return false;
		}
	}
	// 広告を再生する
	public void Play(){
		Debug.Log ("PlayReward AdMob start");
		if (RewardAd.IsLoaded()) {
			// これまでの決定をリセット
			Played  = false;
			Result  = false;
			// Does nothing when no ad is loaded and gives no signal. RewardVideoManager checks
			// IsLoaded before calling this.
			RewardAd.Show ();
		}
	}


	// 広告ロード完了時のイベント
	protected void OnAdLoaded(object _sender, EventArgs _args) {
		Debug.Log ("AdLoaded AdMob");
	}
	// 広告ロード失敗時のイベント
	protected void OnAdLoadFailed(object _sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs _args) {
		Debug.Log ("AdLoadFailed AdMob "+ _args.Message );
	}

	// 広告再生開始のイベント
	protected void OnAdStarted(object _sender, EventArgs _args) {
		Debug.Log ("AdStarted AdMob");
	}

	// 広告終了時のイベント
	protected void OnAdClosed(object _sender, EventArgs _args) {
		Debug.Log ("AdClosed AdMob");
		// ジャッジが出来る状態
		Played  = true;

	}
	// 実績獲得時のイベント
	protected void OnAdRewarded(object _sender, GoogleMobileAds.Api.Reward _args) {
		Debug.Log ("AdRewarded!!! AdMob");
		if (_args != null) {
			Debug.Log ("AdRewardedRewardType["         + _args.Type + "]");
			Debug.Log ("AdRewardedRewardAmount["       + _args.Amount.ToString()+ "]");
		}
		Result = true;
	}

	// 広告離脱のイベント
	protected void OnAdLeavingApp(object _sender, EventArgs _args) {
		Debug.Log("AdLeavingApplication AdMob");
	}
}
