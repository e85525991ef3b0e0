/*
 * Forwards touches to the DisplayInfo on the object tagged DialogController, which is looked up
 * once in Start, so OnTouched relies on Start having run.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ゲームステータスのダイアログ表示に付与するクラス
/// </summary>
public class DisplayInfo_Child : MonoBehaviour {

    private DisplayInfo info;

    private void Start()
    {
       info = GameObject.FindGameObjectWithTag("DialogController").GetComponent<DisplayInfo>();
    }

    public void OnTouched()
    {
        info.OnTouched();
    }
}
