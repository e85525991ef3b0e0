/*
 * Holds one unlock flag and the stage it depends on. Set stores that stage's number and type. Lock
 * and Unlock write the flag directly, while UnlockOnStage computes it from SaveDataObject, returns
 * it, and handles stage number 0 by its type. Any other number unlocks when the stored stage has a
 * save record with at least one cleared point.
 */
using UnityEngine;

public class UnlockObject : MonoBehaviour
{
    public bool isUnlocked = false;

    /// <summary>
    /// Changed in place by Set; UnlockOnStage reads it, so Set must run first to check the intended
    /// stage.
    /// </summary>
    private StageData unlockable_stage = new StageData();

    // ステージ解放条件を指定
    public void Set(int number, STAGE_TYPE type)
    {
        unlockable_stage.Number = number;
        unlockable_stage.Type = type;
    }

    // アクセスプロパティ
    protected bool IsUnlocked { get { return isUnlocked; } }
    protected StageData unlockStage { get { return unlockable_stage; } }

    internal void Lock()
    {
        isUnlocked = false;
    }

    // 強制解放
    internal void Unlock(bool value = true)
    {
        isUnlocked = value;
    }

    internal bool UnlockOnStage(bool ForceUnlock = false, bool firstStableUnlock = true)
    {
        if (ForceUnlock)
        {
            isUnlocked = true;
            return true;
        }
        // 変則的
        if (0 == unlockStage.Number)
        {
            // 初回ステージのアンロック可能フラグ
            if (firstStableUnlock)
            {
                // Stage number 0 with firstStableUnlock set unlocks without reading save data.
                isUnlocked = true;
                return true;
            }

            // 前のステージタイプ
            STAGE_TYPE prev = STAGE_TYPE.NONE;
            int prevNumber = 0;
            // With firstStableUnlock false, the type picks a previous type and number. Previous
            // type NONE or TUTORIAL unlocks at once; ADVANCED needs the STANDARD stage numbered
            // SystemData.STAGE_LENGTH_STD to be cleared.
            switch (unlockStage.Type)
            {
                // チュートリアルは特殊
                case STAGE_TYPE.TUTORIAL:
                    {

                    }
                    break;

                // 標準ステージはチュートリアル開放条件
                case STAGE_TYPE.STANDARD:
                    {
                        prev = STAGE_TYPE.TUTORIAL;
                        prevNumber = SystemData.STAGE_LENGTH_TTR;
                    }
                    break;

                // 上級ステージは標準ステージの開放条件
                case STAGE_TYPE.ADVANCED:
                    {
                        prev = STAGE_TYPE.STANDARD;
                        prevNumber = SystemData.STAGE_LENGTH_STD;
                    }
                    break;
            }

            if(STAGE_TYPE.NONE == prev || STAGE_TYPE.TUTORIAL == prev){
                isUnlocked =  true;
                return true;
            }

            // 前のステージの情報
            SaveData prevStage = SaveDataObject.Get_Stage_Data(new StageData(prev, prevNumber));

            // A missing record, or one with an empty ClearedPoint list, keeps the stage locked.
            if(null != prevStage && 0 < prevStage.ClearedPoint.Count){
                isUnlocked = true;
                return true;
            }

            isUnlocked = false;
            return false;
        }

        SaveData saveData = SaveDataObject.Get_Stage_Data(unlockStage);

        // 解放条件に記載されたステージが存在するかつ正しくクリアしているならば解放
        if (null != saveData && 0 < saveData.ClearedPoint.Count)
        {
            isUnlocked = true;
            return true;
        }

        isUnlocked = false;

        return false;
    }
}
