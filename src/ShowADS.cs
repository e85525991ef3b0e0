/*
 * Decides what follows a game. After being caught, the player is offered a rewarded video. After a
 * clear, item rewards are given, with an interstitial added every needForClear clears.
 */
using UnityEngine;

public class ShowADS : MonoBehaviour
{
    /// <summary>
    /// 何回のクリアで広告を流すか
    /// </summary>
    [SerializeField]
    private int needForClear;

    // やり直しGameObject
    [SerializeField]
    private GameObject rewordsbutton;
    // ケイハクの報酬
    [SerializeField]
    private GettingReward reward;
    // ダメ元の報酬
    [SerializeField]
    private GettingReward_OnGameOver reward_GameOver;
    // MG
    [SerializeField]
    private MainGameData MGD;
    // 必要な数
    public int needCount
    {
        get
        {
            return needForClear;
        }
    }
    public void ShowOnGame()
    {
        //　見つかったとき
        if (GameSystemController.isGameOver)
        {
            if (RewardVideoManager.IsLoaded ())
            {
                RewardVideoManager.Play(HandleShowResult_Failed);
            }
            else
            {
                // With no video ready, the handler still runs with false, so the retry button is
                // hidden either way.
                HandleShowResult_Failed(false);
            }
        }
        // 前回のアイテム獲得から、needForClear未満であるか、 クリア0回ならば
        else if (SelectedData.clearedCount % needForClear != 0 || SelectedData.clearedCount == 0)
        {
            //　アイテム報酬の付与
            reward.GetRewards(MGD.MAP.rewardList);
        }
        // それ以上のクリア回数なら
        else
        {
            // インタースティシャルの流動
            if (InterstitialManager.IsLoaded()) {
                // With needForClear 3, clears 1, 2, 4 and 5 give only rewards, while clears 3 and
                // 6 also show an interstitial when one is loaded. needForClear must not be 0, or
                // the modulo above throws.
                InterstitialManager.Play();
            }
            //　アイテム報酬の付与
            reward.GetRewards(MGD.MAP.rewardList);
        }
    }

    private void HandleShowResult_Failed(bool result)
    {
        // 成功時
        if (result)
        {
            reward_GameOver.GetRewards_OnCheat();
        }
        // Hidden whether or not the reward was earned, so the offer appears only once per game
        // over.
        rewordsbutton.SetActive(false);
    }
}
