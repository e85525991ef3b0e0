/*
 * Toggles a dialog GameObject. Start shows or hides it according to defaultActivate, and OnTouched
 * flips it. Update copies activeInHierarchy back into defaultActivate, so the next toggle starts
 * from what is really shown even when other code changed it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ゲームステータスのダイアログ表示に付与するクラス
/// </summary>
public class DisplayInfo : MonoBehaviour {

    [SerializeField]
    protected GameObject displayObject;

    [SerializeField]
    public bool defaultActivate;

    private void Start()
    {
        displayObject.SetActive(defaultActivate);
    }

    // 描画切り替えに合わせデフォルトアクティベートフラグを更新
    private void Update()
    {
        // activeInHierarchy is also false while a parent is inactive, so defaultActivate then
        // reads false.
        if (defaultActivate != displayObject.activeInHierarchy)
        {
            defaultActivate = displayObject.activeInHierarchy;
        }
    }

    // 描画反転
    public void OnTouched()
    {
        defaultActivate = !defaultActivate;
        displayObject.SetActive(defaultActivate);
    }
}
