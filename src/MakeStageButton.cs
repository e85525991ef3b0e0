/*
 * Builds one stage button per entry in AllStage.GetList(type) and parents it under that type's
 * container. It then wires the button's StageIcon, UnlockButton and cleared-count text. Each list
 * entry is passed as the stage's target total, so ChangeText_ClearedCount does not count targets
 * from the file.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MakeStageButton : MonoBehaviour
{
    [SerializeField]
    GameObject Parent_Tutorial;
    [SerializeField]
    GameObject Parent_Standard;
    [SerializeField]
    GameObject Parent_Advanced;
    [SerializeField]
    bool ForceUnlock;

    const float ANCHOR_WIDTH = 0.25f;
    const float ANCHOR_HEIGHT = 0.15f;
    const int LIMIT_NUMBER = 4;
    [SerializeField]
    GameObject ButtonPrefab;

    /// <summary>
    /// 引数に入力された種類のステージアイコンを生成する
    /// </summary>
    /// <param name="type">ステージの種類</param>
    internal IEnumerator MakeStage_ButtonObject(STAGE_TYPE type)
    {
        //ステージ数の上限を取得
        List<int> AllStagesofType = AllStage.GetList(type);
        // Stage numbers are 1-based (i + 1) for StageIcon and StageData, while UnlockButton
        // receives the 0-based index.
        for (int i = 0; AllStagesofType.Count > i; i++)
        {
            //プレハブを生成
            GameObject button = Instantiate<GameObject>(ButtonPrefab);
            //ステージボタンの生成
            Transform parent;
            switch (type)
            {
                case STAGE_TYPE.ADVANCED:
                    parent = Parent_Advanced.transform;
                    break;
                case STAGE_TYPE.STANDARD:
                    parent = Parent_Standard.transform;
                    break;
                case STAGE_TYPE.TUTORIAL:
                    parent = Parent_Tutorial.transform;
                    break;
                // A type other than the three listed gets no parent and skips the wiring below for
                // this index.
                default:
                    continue;
            }

            //子オブジェクトへ変更
            button.GetComponent<RectTransform>().SetParent(parent);
            //スケールを戻す
            button.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

            //ボタンの機能を割り当てる
            button.GetComponent<StageIcon>().Set(i + 1, type);
            button.GetComponent<UnlockButton>().Set(i, type);
            // With ForceUnlock set, every generated stage is unlocked; otherwise StageIcon applies
            // the stage-based unlock check.
            button.GetComponent<StageIcon>().Unlock(ForceUnlock);
            button.GetComponent<ChangeText_ClearedCount>().Set(new StageData(i+1, type),AllStagesofType[i]);
        }
        yield break;
    }
}
