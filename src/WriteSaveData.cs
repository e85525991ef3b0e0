/*
 * Writes all save state to GameData.dat under Application.persistentDataPath. On a clear, it first
 * records the player's position and current characters for the selected stage in SaveDataObject.
 * It then builds the text: a timestamp, the played and cleared totals, and one block per recorded
 * stage for each of the three types. Cheat counts, unlocked characters and used codes follow,
 * closed by the root end marker. The file is rewritten whole each time.
 */
using UnityEngine;

using System.Collections.Generic;

using System.Text;

public class WriteSaveData : MonoBehaviour
{
    public static void Write(bool isGameOver, Vector3 PlayerPosition)
    {
        var path = Application.persistentDataPath + string.Empty;
        var subpath = "/GameData.dat";
        var _path = path + subpath;
        // Makes sure the data folder exists so WriteAllText does not fail on a missing path.
        if (!System.IO.Directory.Exists(path)) { System.IO.Directory.CreateDirectory(path); }

        if (!isGameOver)
        {
            SaveDataPoint p = new SaveDataPoint();
            // The float position is cast to int, truncating toward zero, and Z becomes the point's
            // second coordinate. For example, (3.8, 1, -2.6) gives (3, -2).
            p.Set(new Vector2((int)PlayerPosition.x, (int)PlayerPosition.z));
            SaveDataObject.Add_Stage_ClearedPoint(SelectedData.Stage, p, SelectedData.Characters);
        }

        new WaitForSeconds(0.1f);


        StringBuilder SB = new StringBuilder();
        SB.AppendLine("SAVED AT : " + System.DateTime.Now.ToLongTimeString());

        // The played and cleared totals are written before any stage blocks.
        SB.AppendLine(ConstStr_SaveData.TEXT_PLAYED + SaveDataObject.PlayedCount);
        SB.AppendLine(ConstStr_SaveData.TEXT_CLEARED + SaveDataObject.ClearedCount);
        // 各ステージのクリア情報
        WriteLines_ClearedStage(SB, STAGE_TYPE.TUTORIAL);
        WriteLines_ClearedStage(SB, STAGE_TYPE.STANDARD);
        WriteLines_ClearedStage(SB, STAGE_TYPE.ADVANCED);
        // チートアイテム類
        WriteLines_CheatItem(SB);
        // 所持キャラ
        WriteLines_UnlockedCharacter(SB);
        // 使用済みコード
        WriteLines_UsedCode(SB);
        SB.AppendLine(ConstStr_SaveData.TEXT_END_ROOT);
        System.IO.File.WriteAllText(_path, SB.ToString());
    }



    static void WriteLines_CheatItem(StringBuilder SB)
    {
        SB.AppendLine(ConstStr_SaveData.TEXT_HAVING_CHEAT);
        foreach (KeyValuePair<CHEAT_TYPE, int> p in SaveDataObject.Get_Dictionary_Cheat())
        {
            // Each cheat line is the enum name, a colon and the count.
            SB.AppendLine(p.Key + ":" + p.Value);
        }
        SB.AppendLine(ConstStr_SaveData.TEXT_END_DETAIL);
    }
    static void WriteLines_ClearedStage(StringBuilder SB, STAGE_TYPE type)
    {
        foreach (KeyValuePair<int, SaveData> stageData in SaveDataObject.Get_Dictionary_Stage(type))
        {
            if (stageData.Value == null)
            {
                // Only that stage is left out of the file.
                continue;
            }
            // The stage header joins the type name and a two-digit number; for example, STANDARD
            // stage 3 gives TEXT_BEGIN_STAGE + "STANDARD_03".
            SB.AppendLine(ConstStr_SaveData.TEXT_BEGIN_STAGE + type + "_" + stageData.Key.ToString("00"));
            SB.AppendLine(ConstStr_SaveData.TEXT_CLEARED_POS);
            for (int i = 0; stageData.Value.ClearedPoint.Count > i; i++)
            {
                SaveDataPoint P = stageData.Value.ClearedPoint[i];
                // Each point is written as "x,z" from the stored integers.
                SB.AppendLine(P.Get().x + "," + P.Get().y);
            }
            SB.AppendLine(ConstStr_SaveData.TEXT_END_DETAIL);
            SB.AppendLine(ConstStr_SaveData.TEXT_CLEARED_CHARA);
            for (int i = 0; stageData.Value.ClearedCharacter.Count > i; i++)
            {
                SB.AppendLine(stageData.Value.ClearedCharacter[i]);
            }
            SB.AppendLine(ConstStr_SaveData.TEXT_END_DETAIL);
            SB.AppendLine(ConstStr_SaveData.TEXT_END_STAGE);
        }
    }
    static void WriteLines_UnlockedCharacter(StringBuilder SB)
    {
        SB.AppendLine(ConstStr_SaveData.TEXT_UNLOCKED_CHARACTER);
        foreach (string s in SaveDataObject.unlockedCharacter)
        {
            // Empty names are skipped so no blank entries reach the file.
            if (string.Empty == s) { continue; }
            SB.AppendLine(s);
        }
        SB.AppendLine(ConstStr_SaveData.TEXT_END_DETAIL);
    }
    static void WriteLines_UsedCode(StringBuilder SB)
    {
        SB.AppendLine(ConstStr_SaveData.TEXT_BEGIN_CODE);
        foreach (string s in SaveDataObject.usedCode)
        {
            if (string.Empty == s) { continue; }
            SB.AppendLine(s);
        }
        SB.AppendLine(ConstStr_SaveData.TEXT_END_DETAIL);
    }
}
