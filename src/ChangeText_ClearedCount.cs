/*
 * Writes a stage's progress as "cleared/total" into a Text. The cleared number is the count of
 * ClearedPoint entries in the stage's save data, 0 when there is none, capped at the total. The
 * total is either passed in or, when maxlength is -1, counted from the stage's .dat file on the
 * coroutine path. That count is every 't' between the MAP and END_MAP markers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine.UI;

public class ChangeText_ClearedCount : MonoBehaviour
{
    [SerializeField]
    private Text How_Cleared_Text;

    /// <param name="stage">取得先のステージ</param>
    /// <param name="maxlength">ステージターゲット数</param>
    public void Set(StageData stage, int maxlength = -1)
    {
        //ステージのターゲットの数をファイルから取得
        if (maxlength == -1)
        {
            // -1 means the total is unknown and must be counted from the file; any other value,
            // including 0, is used as given.
            StartCoroutine(SetDataOnCoroutine(stage));
        }
        else
        {
            SetData(stage, maxlength);
        }
    }

    private void SetData(StageData stage, int maxlength)
    {
        int cleared_targets = 0;
        cleared_targets = ClearedPointLength(stage);
        // Capping keeps the text from showing more than the total; for example, 5 saved points
        // with 3 targets gives "3/3".
        if (cleared_targets > maxlength)
        {
            cleared_targets = maxlength;
        }
        //テキストを変更する
        How_Cleared_Text.text = ClearedCountText(cleared_targets, maxlength);
    }

    private IEnumerator SetDataOnCoroutine(StageData stage)
    {
        int cleared_targets = 0;
        //ステージのターゲットの数をファイルから取得
        IEnumerator getnumber = Get_StageTargetsNumberFromFile(stage);
        yield return StartCoroutine(getnumber);

        // After the counting iterator has run to completion, Current still holds the boxed int it
        // yielded last, which is the target total.
        int maxlength = (int)getnumber.Current;
        // Capped at the target count, as in SetData.
        cleared_targets = ClearedPointLength(stage);
        if (cleared_targets > maxlength)
        {
            cleared_targets = maxlength;
        }
        //テキストを変更する
        How_Cleared_Text.text = ClearedCountText(cleared_targets, maxlength);

        yield break;
    }

    /// <summary>
    /// For example, 2 and 5 give "2/5".
    /// </summary>
    private string ClearedCountText(int clearedCount, int AllCount)
    {
        StringBuilder builder = new StringBuilder();
        builder.Append(clearedCount);
        builder.Append("/");
        builder.Append(AllCount);
        return builder.ToString();
    }
    /// <summary>
    /// セーブデータからクリアしたゴールの数を取得する
    /// </summary>
    private int ClearedPointLength(StageData stage)
    {
        SaveData save;
        // A stage with no save data counts as zero cleared.
        if ((save = SaveDataObject.Get_Stage_Data(stage)) != null)
        {
            return save.ClearedPoint.Count;
        }
        return 0;
    }
    /// <summary>
    /// 対象のステージのゴールオブジェクト数を取得する 
    /// コルーチンのみ対応
    /// </summary>
    private IEnumerator Get_StageTargetsNumberFromFile(StageData stage)
    {
        int output = 0;
        string line = string.Empty;
        List<string> strLines = new List<string>();
        //パス
        string filePath = "/Text/Stage" + MakeFilePath.GetPath_Stage(stage.StageName);

        //ファイルを丸ごと読み込み
        strLines = FileLoad_FromStreaming.ReadFile_ReturnList(filePath, ".dat");
        //行数回多重for
        for (int i = 0; i < strLines.Count; i++)
        {
            // Normalize_Check_StartWith tests for the END_STAGE marker and also returns the
            // processed line through out line, which the following branches test.
            if (ReadingFile.Normalize_Check_StartWith(strLines[i], ConstStr_Stage.END_STAGE, out line))
            {
                //ステージ終了で抜ける
                break;
            }
            else if (string.IsNullOrEmpty(line))
            {
                continue;
            }
            else if (line.StartsWith(ConstStr_Stage.MAP))
            {
                //フィールドデータ開始
                i++;
                // This loop shares i with the outer loop, so map lines are not read again.
                // Breaking on END_MAP leaves i on that line, and the outer i++ then moves past it.
                for (; i < strLines.Count; i++)
                {
                    if (ReadingFile.Normalize_Check_StartWith(strLines[i], ConstStr_Stage.END_MAP, out line))
                    {
                        //フィールド終了で抜ける
                        break;
                    }
                    else if (string.IsNullOrEmpty(line))
                    {
                        continue;
                    }
                    else
                    {
                        //行の判定
                        for (int linePosition = 0; linePosition < line.Length; linePosition++)
                        {
                            // Each 't' character in a map row adds one to the total; for example,
                            // the row "..t.t" adds 2.
                            if (line[linePosition] == 't')
                            {
                                //「t」が出てくるたびにカウント
                                output++;
                            }
                        }
                    }
                }
            }
        }
        //リターンする
        yield return output;
    }
}
