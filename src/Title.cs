/*
 * Hides the title buttons until characters, save data and stage counts have loaded. It then makes
 * sure the starting character ハナ is unlocked, once per run, and shows the buttons.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Title : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> button;
    /// <summary>
    /// Static, so the unlock step runs only on the first title visit while the app runs.
    /// </summary>
    static bool FirstWritten = false;
    private void Start()
    {
        foreach (GameObject o in button)
        {
            o.SetActive(false);
        }
        StartCoroutine(StartAction());
    }

    private IEnumerator StartAction()
    {
        while (!AllCharacters.Loaded || !SaveDataObject.SaveDataLoaded || !AllStage.targetNum_Loaded)
        {
            yield return null;
        }
        // 最序盤ではハナだけ追加
        if (!FirstWritten)
        {
            if (!SaveDataObject.Contains_Chara_Unlocked("ハナ"))
            {
                SaveDataObject.Add_Chara_Unlocked("ハナ");
            }
            FirstWritten = true;
        }

        foreach (GameObject o in button)
        {
            o.SetActive(true);
        }
        yield break;
    }
}
