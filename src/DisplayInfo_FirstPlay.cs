/*
 * Applies defaultActivate at Start, waits until SaveDataObject reports its data loaded, then flips
 * the dialog once if the saved play count is zero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// ゲームステータスのダイアログ表示に付与するクラス
/// </summary>
public class DisplayInfo_FirstPlay : DisplayInfo {

    private void Start()
    {
        // If the save data is already loaded, the coroutine runs to its end here, before the
        // SetActive below.
        StartCoroutine(StartAction());
        displayObject.SetActive(defaultActivate);
    }

    private IEnumerator StartAction(){
        while(!SaveDataObject.SaveDataLoaded){
            yield return null;
        }

        if (SaveDataObject.PlayedCount == 0)
        {
            OnTouched();
        }
    }
}
