/*
 * Wraps the Adfurikun rewarded-movie component found in the scene and forwards its outcomes to a
 * callback GameObject through SendMessage. The constructor needs a scene object named
 * AdfurikunMovieRewardUtility that carries that component. It hands the component the callback
 * object and then loads. The two event methods send a three-element list whose first item is the
 * movie status as an int, which is the form RewardVideoManager.MovieRewardCallback reads.
 */
using UnityEngine;
using System.Collections;

// リワードの特殊版。作りが違う(意味的にも)ので、継承した。
class ADman_AdfriRewardVideo : IADman
{
	// adfurikunの情報
	AdfurikunMovieRewardUtility adfr;
	// 呼び出すオブジェクト ※ゲームオブジェクトだと、シーン推移で死ぬ可能性があるので要注意(マジ)
	GameObject callbackObj;

	public ADman_AdfriRewardVideo(GameObject obj){
		// オブジェクトの設定
		callbackObj = obj;

		// 再生オブジェクトを探して、中に入っている「AdfurikunMovieRewardUtility」コンポーネントを取得。
		GameObject adfriObj = GameObject.Find("AdfurikunMovieRewardUtility");
		// GameObject.Find returns null when no object has that name, so in a scene without it this
		// line throws.
		adfr = adfriObj.GetComponent<AdfurikunMovieRewardUtility>();
		adfr.setMovieRewardSrcObject(obj);

		// 読込
		Load ();
	}

	// 広告の読込
	public void Load()
	{
		// 広告が無い時
		if (!adfr.isPreparedMovieReward())
		{
			Debug.Log ("RewardLoad Adfri start");
			// 読込
			adfr.initializeMovieReward ();
		}
	}

	// 広告のロード確認
	public bool IsLoaded(){
		if(adfr.isPreparedMovieReward ()) {
			Debug.Log ("IsLoaded Adfri true");
			return true;
		} else {
			Debug.Log ("IsLoaded Adfri false");
			return false;
		}
	}
	// 広告を再生する
	public void Play(){
		Debug.Log ("PlayReward Adfri start");
		// When nothing is prepared, playing is skipped silently.
		if (adfr.isPreparedMovieReward ()) {
			adfr.playMovieReward ();
		}
	}

	// 実績獲得時のイベント
	protected void OnAdRewarded(object _sender, System.EventArgs _args){
		Debug.Log ("AdRewarded!!! Adfri");
		ArrayList args = new ArrayList ();
        // The receiver reads only element 0. The two empty strings just keep the list at three
        // entries.
        args.Add((int)AdfurikunMovieRewardUtility.ADF_MovieStatus.Finish_Playing);
		args.Add (string.Empty);
		args.Add (string.Empty);

		//Callback 
		callbackObj.SendMessage ("MovieRewardCallback", args);
	}

	// 広告終了時のイベント
	protected void OnAdClosed(object _sender, System.EventArgs _args) {
		Debug.Log ("AdClosed Adfri");
		ArrayList args = new ArrayList ();
        args.Add((int)AdfurikunMovieRewardUtility.ADF_MovieStatus.AdClose);
		args.Add (string.Empty);
		args.Add (string.Empty);

		//Callback 
		callbackObj.SendMessage ("MovieRewardCallback", args);
	}
}
