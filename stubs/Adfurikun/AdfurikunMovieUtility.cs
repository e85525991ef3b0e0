// Stand-in for the Adfurikun movie ad SDK (not its maker's code): no ad service is reached. Preparing
// always succeeds, and playing reports Start_Playing, Finish_Playing, then AdClose to the source object.
using System.Collections;
using UnityEngine;

public class AdfurikunMovieUtility : MonoBehaviour
{
    public enum ADF_MovieStatus { Prepare_Success, Start_Playing, Finish_Playing, Failed_Playing, AdClose }

    GameObject srcObject;
    bool prepared;

    protected void SetSrcObject(GameObject obj) { srcObject = obj; }
    protected bool IsPrepared() { return prepared; }
    protected void Initialize() { prepared = true; }

    protected void PlayMovie(string callback)
    {
        if (!prepared) return;
        prepared = false;
        Send(callback, ADF_MovieStatus.Start_Playing);
        Send(callback, ADF_MovieStatus.Finish_Playing);
        Send(callback, ADF_MovieStatus.AdClose);
    }

    void Send(string callback, ADF_MovieStatus status)
    {
        srcObject.SendMessage(callback, new ArrayList { (int)status, "", "" });
    }
}

public class AdfurikunMovieRewardUtility : AdfurikunMovieUtility
{
    public void setMovieRewardSrcObject(GameObject obj) { SetSrcObject(obj); }
    public bool isPreparedMovieReward() { return IsPrepared(); }
    public void initializeMovieReward() { Initialize(); }
    public void playMovieReward() { PlayMovie("MovieRewardCallback"); }
}

public class AdfurikunMovieInterstitialUtility : AdfurikunMovieUtility
{
    public void setMovieInterstitialSrcObject(GameObject obj) { SetSrcObject(obj); }
    public bool isPreparedMovieInterstitial() { return IsPrepared(); }
    public void initializeMovieInterstitial() { Initialize(); }
    public void playMovieInterstitial() { PlayMovie("MovieInterstitialCallback"); }
}
