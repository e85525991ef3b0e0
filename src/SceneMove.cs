/*
 * Button handlers that load the scene named in the inspector. Subclasses first change shared
 * selection state: they clear temporary data, set the character slot index and trim the party,
 * copy the stage from TempData, pick a stage from an icon or by offset, or check for saved
 * temporary data on the title screen. Each path ends in OnSceneMove, so its changes to
 * SelectedData are in place before the next scene starts.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.SceneManagement;
using UnityEngine.UI;
using STAGE;

public class SceneMove : MonoBehaviour
{
    [SerializeField]
    private string scenename;

    public void OnSceneMove()
    {
        // LoadScene works by name, so the name must match a scene in the build settings.
        SceneManager.LoadScene(scenename);
    }
}

public class SceneMove_DeleteTemp : SceneMove
{
    [SerializeField]
    DeleteTempData deleter;
    public void Deleteing_OnSceneMove()
    {
        deleter.OnDeleteTempData();
        OnSceneMove();
    }
}

public class SceneMove_SetCharacterIndex : SceneMove
{
    [SerializeField]
    int index;
    public void OnSceneMove_SetIndex()
    {
        // Drops characters from the end until no more than ActiveCount remain; for example,
        // ActiveCount 2 with 4 characters removes the last two.
        CharacterSelect.SetIndex(index);
        while(SelectedData.ActiveCount < SelectedData.Characters.Count)
        {
            SelectedData.Characters.RemoveAt(SelectedData.Characters.Count - 1);
        }
        OnSceneMove();
    }
}

public class SceneMove_SetFromTemp : SceneMove
{
    public void OnSceneMove_SetFromTemp()
    {
        STAGE_TYPE type = TempData.Data.Stage.Type;
        int stageNumber = TempData.Data.Stage.Number;
        // A new StageData is built from the type and number, so SelectedData holds its own
        // instance rather than the TempData one.
        SelectedData.Stage = new StageData(type, stageNumber);
        OnSceneMove();
    }
}

public class SceneMove_SetStage : SceneMove
{
    public void OnSceneMove_SetFromIcon()
    {
        // Needs a StageIcon on the same GameObject.
        StageData data = this.GetComponent<StageIcon>().stage;
        SelectedData.Stage = new StageData(data.Type, data.Number);
        Set_Stage_Read();
    }

    /// <summary>
    /// Moves value stages forward within the current type. Going past the type's last stage jumps
    /// to stage 1 of the next type, and advanced wraps to tutorial. For example, standard stage 9
    /// plus 2 with STAGE_LENGTH_STD 10 gives advanced 1, and the overflow is dropped.
    /// </summary>
    public void OnSceneMove_SetIncliment(int value)
    {
        StageData data = SelectedData.Stage;
        switch (data.Type)
        {
            case STAGE_TYPE.TUTORIAL:
                if (data.Number + value > SystemData.STAGE_LENGTH_TTR)
                {
                    SelectedData.Stage = new StageData(STAGE_TYPE.STANDARD, 1);
                }
                else
                {
                    SelectedData.Stage = new StageData(data.Type, data.Number + value);
                }
                break;
            case STAGE_TYPE.STANDARD:
                if (data.Number + value > SystemData.STAGE_LENGTH_STD)
                {
                    SelectedData.Stage = new StageData(STAGE_TYPE.ADVANCED, 1);
                }
                else
                {
                    SelectedData.Stage = new StageData(data.Type, data.Number + value);
                }
                break;
            case STAGE_TYPE.ADVANCED:
                if (data.Number + value > SystemData.STAGE_LENGTH_ADV)
                {
                    SelectedData.Stage = new StageData(STAGE_TYPE.TUTORIAL, 1);
                }
                else
                {
                    SelectedData.Stage = new StageData(data.Type, data.Number + value);
                }
                break;
            default:
                SelectedData.Stage = new StageData(STAGE_TYPE.TUTORIAL, 1);
                break;
        }
        Set_Stage_Read();
    }
    /// <summary>
    /// The map is read before the scene loads, so the next scene finds SelectedData.map already
    /// set.
    /// </summary>
    void Set_Stage_Read()
    {
        SelectedData.map = MAP.MapLoad.ReadFile(SelectedData.Stage.StageName);
        OnSceneMove();
    }
}

public class SceneMove_TempDataExist : SceneMove
{
    [SerializeField]
    GameObject ShowDialogPanel;
    [SerializeField]
    DeleteTempData deleter;
    /// <summary>
    /// タイトル用ですよ
    /// </summary>
    public void Check_TempData_ShowDialog()
    {
        StartCoroutine(Check());
    }
    /// <summary>
    /// Waits for the temp file read to finish. On success the dialog stays up and no scene change
    /// happens here; otherwise temp data is deleted and the scene loads.
    /// </summary>
    IEnumerator Check()
    {
        while (!ReadTempData.Complete_ReadTempDataFromFile)
        {
            yield return null;
        }
        ShowDialogPanel.SetActive(ReadTempData.TempDataObjectLoadedCorrectly);
        if (!ReadTempData.TempDataObjectLoadedCorrectly)
        {
            deleter.OnDeleteTempData();
            OnSceneMove();
        }
        yield break;
    }
}
