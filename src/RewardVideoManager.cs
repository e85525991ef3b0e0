/*
 * Plays a rewarded video from one of two providers and reports the outcome once to the callback
 * passed to Play. Play stores the callback and shows the current provider's ad, or reports false
 * at once when that provider is not ready. Completion reaches CallbackCall by two routes. Update
 * polls the AdMob flags while AdMob is selected, and Adfurikun status messages arrive through
 * SendMessage in MovieRewardCallback. CallbackCall invokes and clears the callback, reloads the
 * provider that was just used and switches to the other one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class RewardVideoManager : MonoBehaviour
{
    enum EAdSelect {
        // 0:Adfurikun 1:Admob
        Adfri = 0, Admob = 1,
    }
	private static Dictionary<EAdSelect,IADman> AdManDic;
	private static EAdSelect AdSelect;
	// 終了時のコールバック。他のスクリプトで着火したいとき用 ※エラーが出る場合は、UniRXを使おう
	static Action<bool> finCallback;
	// 最後の着火の勝敗
	static bool LastResult;
	void Start ()
	{
		// 広告マンのディクショナリを作る
		AdManDic = new Dictionary<EAdSelect, IADman>();
        // This GameObject is the SendMessage target, so Adfurikun messages land in
        // MovieRewardCallback below.
        AdManDic[EAdSelect.Adfri] = new ADman_AdfriRewardVideo(this.gameObject);
		AdManDic[EAdSelect.Admob] = new ADman_AdMobRewardVideo();
	}

	// 広告のスイッチを回す
	static void AdRoll(){
		// AdSelectを反転させる
        const int List_length = 2;
		AdSelect = (EAdSelect)(((int)AdSelect + 1) % List_length);
		Debug.Log ("RewardVideoManager Now mode = " + AdSelect);
	}

	// ロード確認・
	public static bool IsLoaded(){
		bool result = AdManDic[AdSelect].IsLoaded();
		if (result) {
            return result;
        } else {
            AdManDic[AdSelect].Load();
            AdRoll();
            return result;
        }
	}

	// 再生する ※再生が終わると、勝手に広告をロードしてくれます。その際に切り替わります。
	public static void Play(Action<bool> fin){
		// コールバックを初期化
		LastResult = false;
		// Play does not switch providers, so when completion arrives AdSelect still points at the
		// provider that played.
		finCallback = fin;
		// 再生できる状態なら
		if (IsLoaded ()) {
			// 再生する
			AdManDic[AdSelect].Play ();
		} else {
			// By this point IsLoaded has already started a load and switched providers. The
			// callback is cleared before fin runs, so a later completion event cannot call it a
			// second time.
			finCallback = null;
			fin(false);
		}
	}

	// 終了時処理
	private void CallbackCall(bool res){
		Debug.Log ("RewardVideoManager CallbackCall 1");
		// 受信機が受信可能か
		if (finCallback != null) {
			Debug.Log ("RewardVideoManager CallbackCall 2");
			// 実行
			finCallback(res);
		}
		// 初期化
		finCallback = null;
		// 再ロードして、切り替える
		AdManDic[AdSelect].Load ();
		// Switching away from AdMob here also stops Update from seeing its Played flag again.
		AdRoll ();
	}

	// Update関数でコールバック
	void Update(){
		// Played stays true until the AdMob wrapper resets it. This check relies on the switch in
		// CallbackCall to keep it from firing again.
		if (AdSelect == EAdSelect.Admob) {
			if (ADman_AdMobRewardVideo.Played) {
				CallbackCall (ADman_AdMobRewardVideo.Result);
			}
		}
	}

	// callbackfunc
	//エラー・終了時
    private void MovieRewardCallback(ArrayList vars)
    {
		int mode = (int)vars[0];
		switch ((AdfurikunMovieRewardUtility.ADF_MovieStatus)(mode)) {
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.Prepare_Success:
			Debug.Log ("MovieRewardCallback PrepareSuccess");
			break;

		case AdfurikunMovieRewardUtility.ADF_MovieStatus.Start_Playing:
			Debug.Log ("MovieRewardCallback StartPlaying");
			break;

		case AdfurikunMovieRewardUtility.ADF_MovieStatus.Finish_Playing:
			Debug.Log ("MovieRewardCallback FinishedPlaying");
            // 画面向きを縦にする
            Screen.orientation = ScreenOrientation.Portrait;
			// Only records success. The callback waits for AdClose, which passes this value on.
			LastResult = true;
			break;

		case AdfurikunMovieRewardUtility.ADF_MovieStatus.Failed_Playing:
			Debug.Log ("MovieRewardCallback FailedPlaying");
			break;

		case AdfurikunMovieRewardUtility.ADF_MovieStatus.AdClose:
			Debug.Log ("MovieRewardCallback AdClose");
			// 画面向きを縦にする
			Screen.orientation = ScreenOrientation.Portrait;
			CallbackCall (LastResult);
			break;
		}
    }
}
