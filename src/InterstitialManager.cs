/*
 * Alternates interstitial ads between two providers held in a static dictionary keyed by
 * EAdSelect. IsLoaded checks the current provider; if it is not ready, it asks that provider to
 * load and switches to the other one, so the next check tries the other provider. Play shows the
 * current ad only when it is ready and then switches, so successive ads alternate. The Adfurikun
 * status callback arrives on this object through SendMessage, and it returns the screen to
 * portrait when playback finishes or the ad closes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InterstitialManager : MonoBehaviour
{
    enum EAdSelect {
		// 0:Adfurikun 1:Admob
		Adfri = 0, Admob = 1,
    }
	/// <summary>
	/// Filled in Start. The static IsLoaded and Play need Start to have run first.
	/// </summary>
	private static Dictionary<EAdSelect,IADman> AdManDic;
	private static EAdSelect AdSelect;

	void Start ()
	{
		// 広告マンのディクショナリを作る
		AdManDic = new Dictionary<EAdSelect, IADman>();
        AdManDic[EAdSelect.Adfri] = new ADman_AdfriInterstitial(this.gameObject);
        AdManDic[EAdSelect.Admob] = new ADman_AdMobInterstitial();
    }

	// 広告のスイッチを回す
	static void AdRoll(){
		// AdSelectを反転させる
        const int List_length = 2;
		// With two members the value flips: Adfri (0) becomes (0+1)%2 = 1, which is Admob, and
		// Admob becomes (1+1)%2 = 0.
		AdSelect = (EAdSelect)(((int)AdSelect + 1) % List_length);
		Debug.Log ("InterstitialManager Now mode = " + AdSelect);
	}

	// ロード確認
	public static bool IsLoaded(){
		bool result = AdManDic[AdSelect].IsLoaded();
		if (result) {
			return result;
		} else {
			AdManDic[AdSelect].Load();
			AdRoll();
			// Returns false after switching, so a caller that retries next time checks the other
			// provider.
			return result;
		}
	}

	// 再生する
	public static void Play(){
		// 再生できる状態なら
		if (IsLoaded()) {
			// 再生して、切り替える
			AdManDic[AdSelect].Play ();
			AdRoll ();
		}
	}

	// callbackfunc
	//エラー・終了時
	void MovieInterstitialCallback(ArrayList vars){
		// Only the first list element, the status as an int, is read.
		int mode = (int)vars[0];
		switch ((AdfurikunMovieInterstitialUtility.ADF_MovieStatus)(mode)) {

		case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.Prepare_Success:	// 準備完了
			Debug.Log ("MovieInterstitialCallback PrepareSuccess");
			break;

		case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.Start_Playing:	// 再生開始
			Debug.Log ("MovieInterstitialCallback StartPlaying");
			break;

		case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.Finish_Playing:	// 最後まで再生が完了した時に流れてくる
			Debug.Log ("MovieInterstitialCallback FinishedPlaying");
            // 画面向きを縦にする
            Screen.orientation = ScreenOrientation.Portrait;
			break;

		case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.Failed_Playing:	// 再生に失敗した場合に流れてくる引数はエラーメッセージ(String型)
			Debug.Log ("MovieInterstitialCallback FailedPlaying");
			break;

		case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.AdClose:	// 広告を閉じた時に流れてくる
			Debug.Log ("MovieInterstitialCallback AdClose");
            // 画面向きを縦にする
            Screen.orientation = ScreenOrientation.Portrait;
			break;
		}
	}
}
