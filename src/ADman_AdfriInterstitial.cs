using UnityEngine;

// インタースティシャルのadfurikun版。
class ADman_AdfriInterstitial : IADman
{
	// adfurikunの情報
	AdfurikunMovieInterstitialUtility adfr;

	/// <summary>
	/// obj receives the MovieInterstitialCallback messages.
	/// </summary>
	public ADman_AdfriInterstitial(GameObject obj){
		// 再生オブジェクトを探して、中に入っている「AdfurikunMovieInterstitialUtility」コンポーネントを取得。
		GameObject adfriObj = GameObject.Find("AdfurikunMovieInterstitialUtility");
		adfr = adfriObj.GetComponent<AdfurikunMovieInterstitialUtility>();
		adfr.setMovieInterstitialSrcObject(obj);

		// 読込
		Load ();
	}

	// 広告の読込
	public void Load()
	{
		if (!adfr.isPreparedMovieInterstitial())
		{
			Debug.Log ("InterstitialLoad Adfri start");
			adfr.initializeMovieInterstitial ();
		}
	}

	// 広告のロード確認
	public bool IsLoaded(){
		return adfr.isPreparedMovieInterstitial ();
	}

	// 広告を再生する
	public void Play(){
		Debug.Log ("PlayInterstitial Adfri start");
		if (adfr.isPreparedMovieInterstitial ()) {
			adfr.playMovieInterstitial ();
		}
	}
}
