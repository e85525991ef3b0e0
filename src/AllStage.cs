/*
 * Counts the 't' cells in the map section of every stage file and caches one count per stage in
 * three static lists, one for each stage type. Start runs Initialize, which fills the tutorial,
 * standard and advanced lists in that order. Each stage file is read through SetTargetNumberToList
 * and Get_StageTargetsNumberFromFile, and Loaded is set once all three lists are done. Other
 * scenes poll targetNum_Loaded before reading a list through GetList. The lists are static, so a
 * later instance skips the reload.
 */
using UnityEngine;
using System.Collections.Generic;

using System.Collections;

public class AllStage : MonoBehaviour
{
    /// <summary>
    /// Index k holds the count for stage number k+1 of that type.
    /// </summary>
    private static List<int> TargetNum_TTR = new List<int>();
    private static List<int> TargetNum_STD = new List<int>();
    private static List<int> TargetNum_ADV = new List<int>();
    public static bool Loaded = false;

    public static bool targetNum_Loaded { get { return Loaded; } }

    private void Start()
    {
        StartCoroutine(Initialize());
    }
    /// <summary>
    /// New lists are created before filling, so any list handed out earlier by GetList keeps its
    /// old contents. Loaded is set after all three fills, and also when this instance skipped
    /// loading.
    /// </summary>
    private IEnumerator Initialize()
    {
        if (!Loaded)
        {
            TargetNum_TTR = new List<int>();
            TargetNum_STD = new List<int>();
            TargetNum_ADV = new List<int>();

            yield return StartCoroutine(SetTargetNumberToList(STAGE_TYPE.TUTORIAL, SystemData.STAGE_LENGTH_TTR, TargetNum_TTR));
            yield return StartCoroutine(SetTargetNumberToList(STAGE_TYPE.STANDARD, SystemData.STAGE_LENGTH_STD, TargetNum_STD));
            yield return StartCoroutine(SetTargetNumberToList(STAGE_TYPE.ADVANCED, SystemData.STAGE_LENGTH_ADV, TargetNum_ADV));
        }
        Loaded = true;
        yield break;
    }

    /// <summary>
    /// Stage numbers start at 1. A negative count is stored as 0, so each list always holds exactly
    /// stageCount entries.
    /// </summary>
    private IEnumerator SetTargetNumberToList(STAGE_TYPE type, int stageCount, List<int> list)
    {
        for (int i = 0; stageCount > i; i++)
        {
            var getnumber = Get_StageTargetsNumberFromFile(new StageData(i + 1, type));
            yield return StartCoroutine(getnumber);
            // After the nested coroutine finishes, Current still holds its last yielded value,
            // which is the count.
            int number = (int)getnumber.Current;
            if (0 > number)
            {
                number = 0;
            }
            list.Add(number);
        }
    }
    /// <summary>
    /// Scans lines until the END_STAGE marker. Inside each MAP ... END_MAP block, every lowercase
    /// 't' on a non-empty line adds one; for example, map lines "..t" and "tt." give 3. Lines
    /// outside map blocks are ignored.
    /// </summary>
    private IEnumerator Get_StageTargetsNumberFromFile(StageData stage)
    {
        int output = 0;
        string line = string.Empty;
        List<string> strLines = new List<string>();
        var filePath = "/Text/Stage" + MakeFilePath.GetPath_Stage(stage.StageName);    // 省略できないよ！ので拡張子はちゃんと記述してよ、死んじゃうよ？死んじゃうよ？
        strLines = FileLoad_FromStreaming.ReadFile_ReturnList(filePath, ".dat");
        for (int i = 0; strLines.Count > i; i++)
        {
            if (ReadingFile.Normalize_Check_StartWith(strLines[i], ConstStr_Stage.END_STAGE, out line))
            {
                break;
            }
            if (string.IsNullOrEmpty(line)) { continue; }
            if(line.StartsWith(ConstStr_Stage.MAP))
            {
                // Steps past the MAP header line. The inner loop stops with i on the END_MAP line,
                // and the outer loop's increment then passes it.
                i++;
                for (; strLines.Count > i; i++)
                {
                    if (ReadingFile.Normalize_Check_StartWith(strLines[i], ConstStr_Stage.END_MAP, out line))
                    {
                        break;
                    }
                    if (string.IsNullOrEmpty(line)) { continue; }
                    for (int j = 0; line.Length > j; j++)
                    {
                        if (line[j] == 't')
                        {
                            output++;
                        }
                    }
                }
            }
        }
        yield return output;
    }

    /// <summary>
    /// Returns the live cached list, or null for any other stage type.
    /// </summary>
    internal static List<int> GetList(STAGE_TYPE type)
    {
        switch (type)
        {
            case STAGE_TYPE.TUTORIAL:
                return TargetNum_TTR;
            case STAGE_TYPE.STANDARD:
                return TargetNum_STD;
            case STAGE_TYPE.ADVANCED:
                return TargetNum_ADV;
            default: return null;
        }
    }
}
