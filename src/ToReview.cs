/*
 * Shows a review dialog every needForReview plays until the player declines or goes to the store.
 * Both of those choices set SelectedData.reviewIsDenied, so the dialog is not shown again.
 */
using UnityEngine;

public class ToReview : MonoBehaviour
{
    //ストアのURL
    const string URL = "https://play.google.com/store/apps/details?id=com.example.game";
    // ダイアログが出る間隔
    [SerializeField]
    private int needForReview;
    
    // 可視化ダイアログ
    [SerializeField]
    private GameObject ReviewDialog;

    void Start()
    {
        ReviewDialog.SetActive(false);
    }

    internal void CheckForReview()
    {
        // 拒否した場合
        if (SelectedData.reviewIsDenied)
        {
            return;
        }
        // With needForReview 5, the dialog appears at plays 5, 10 and 15. A play count of 0 never
        // triggers it, and needForReview 0 would throw.
        if (SelectedData.playedCount % needForReview == 0 && 0 < SelectedData.playedCount)
        {
            Alert();
        }
    }

    internal void Alert()
    {
        ReviewDialog.SetActive(true);
    }

    //　後で
    public void OnLater()
    {
        // Later only hides the dialog, so it comes back at the next multiple.
        ReviewDialog.SetActive(false);
    }

    // 評価拒否
    public void OnDenied()
    {
        ReviewDialog.SetActive(false);
        SelectedData.reviewIsDenied = true;
    }

    // 評価へ
    public void OpenURL()
    {
        Application.OpenURL(URL);
        ReviewDialog.SetActive(false);
        SelectedData.reviewIsDenied = true;
    }
}
