/*
 * Holds one stage button's StageData and number label and sets its unlock state through
 * UnlockButton. Set fills in the data and the text. Unlock either forces the button unlocked or
 * defers to UnlockOnStage. Start takes the default path only if Unlock was not already called, as
 * MakeStageButton does right after instantiating the icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageIcon : MonoBehaviour
{
    [SerializeField]
    Text Child_NumberText;
    [SerializeField]
    UnlockButton unlocker;

    /// <summary>
    /// Set by both Unlock paths so that Start does not unlock a second time.
    /// </summary>
    bool UnlockSetted;
    StageData stageData;
    public StageData stage
    {
        get {
            return stageData;
        }
        set {
            if (value != stageData)
            {
                this.stageData = value;
            }
        }
    }

    void Start()
    {
        if (!UnlockSetted)
        {
            Unlock();
        }
    }

    /// <summary>
    /// 番号を割り当てて、UIテキストを反映する
    /// </summary>
    public void Set(int number, STAGE_TYPE type)
    {
        stage = new StageData(number, type);
        Child_NumberText.text = stage.Number.ToString();
    }

    internal void Unlock(bool forceTrue = false)
    {
        if (forceTrue)
        {
            unlocker.Unlock(true);
            UnlockSetted = true;
            return;
        }
        
        unlocker.UnlockOnStage(false);
        UnlockSetted = true;
        
    }
}
