/*
 * Once save data, global data and stage target counts are all loaded, clears the cached map and
 * starts building the stage buttons for all three stage types.
 */
using UnityEngine;
using System.Collections;

using STAGE;

public class StageSelect : MonoBehaviour
{
    [SerializeField]
    MakeStageButton buttonMaker;
    [SerializeField]
    ChangeColor_Image mask;
    private void Start()
    {
        StartCoroutine(Loader());
    }

    private IEnumerator Loader()
    {
        while (!SaveDataObject.SaveDataLoaded || !FirstLoader.SetToGlobalData || !AllStage.targetNum_Loaded)
        {
            yield return null;
        }
        // With the map set to null, the stage info screen reads a fresh map for whichever stage is
        // chosen.
        SelectedData.Set_Map_toNull();
        StartCoroutine(Initialize());
        yield break;
    }

    private IEnumerator Initialize()
    {
        // The three builders run side by side without waiting for each other.
        StartCoroutine(buttonMaker.MakeStage_ButtonObject(STAGE_TYPE.TUTORIAL));
        StartCoroutine(buttonMaker.MakeStage_ButtonObject(STAGE_TYPE.STANDARD));
        StartCoroutine(buttonMaker.MakeStage_ButtonObject(STAGE_TYPE.ADVANCED));
        yield break;
    }
}
