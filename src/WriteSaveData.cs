using UnityEngine;

using System.Collections.Generic;

using System.Text;

public class WriteSaveData : MonoBehaviour
{
    /// <summary>
    /// On a clear, the player's x and z position is stored as a cleared spot before writing. A game
    /// over only rewrites the file with the existing progress.
    /// </summary>
    public static void Write(bool isGameOver, Vector3 PlayerPosition)
    {
        var path = Application.persistentDataPath + string.Empty;
        var subpath = "/GameData.dat";
        var _path = path + subpath;
        if (!System.IO.Directory.Exists(path)) { System.IO.Directory.CreateDirectory(path); }

        if (!isGameOver)
        {
            SaveDataPoint p = new SaveDataPoint();
            p.Set(new Vector2((int)PlayerPosition.x, (int)PlayerPosition.z));
            SaveDataObject.Add_Stage_ClearedPoint(SelectedData.Stage, p, SelectedData.Characters);
        }

        // This only creates the object; outside a coroutine yield it causes no delay.
        new WaitForSeconds(0.1f);


        // The whole file is rebuilt each time and replaces the old one. The section headers and
        // "end" markers form the layout the reader expects, so change the order or labels only
        // together with the reader.
        StringBuilder SB = new StringBuilder();
        SB.AppendLine("SAVED AT : " + System.DateTime.Now.ToLongTimeString());

        SB.AppendLine("プレイ回数:" + SaveDataObject.PlayedCount);
        SB.AppendLine("クリア回数:" + SaveDataObject.ClearedCount);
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
        SB.AppendLine("セーブデータend");
        // WriteAllText overwrites the file in one call; an IO failure is not caught and passes to
        // the caller.
        System.IO.File.WriteAllText(_path, SB.ToString());
    }



    static void WriteLines_CheatItem(StringBuilder SB)
    {
        SB.AppendLine("チートアイテム:");
        foreach (KeyValuePair<CHEAT_TYPE, int> p in SaveDataObject.Get_Dictionary_Cheat())
        {
            SB.AppendLine(p.Key + ":" + p.Value);
        }
        SB.AppendLine("end");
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
            // The key is zero-padded to two digits, so stage 3 is written as "_03".
            SB.AppendLine("ステージ名:" + type + "_" + stageData.Key.ToString("00"));
            SB.AppendLine("クリア座標:");
            for (int i = 0; stageData.Value.ClearedPoint.Count > i; i++)
            {
                SaveDataPoint P = stageData.Value.ClearedPoint[i];
                // Vector2.y holds the stored Z, so each line is "x,z".
                SB.AppendLine(P.Get().x + "," + P.Get().y);
            }
            SB.AppendLine("end");
            SB.AppendLine("クリアキャラ:");
            for (int i = 0; stageData.Value.ClearedCharacter.Count > i; i++)
            {
                SB.AppendLine(stageData.Value.ClearedCharacter[i]);
            }
            SB.AppendLine("end");
            SB.AppendLine("ステージend");
        }
    }
    static void WriteLines_UnlockedCharacter(StringBuilder SB)
    {
        SB.AppendLine("アンロックキャラ:");
        foreach (string s in SaveDataObject.unlockedCharacter)
        {
            // Empty names are skipped so the reader never sees a blank entry.
            if (string.Empty == s) { continue; }
            SB.AppendLine(s);
        }
        SB.AppendLine("end");
    }
    static void WriteLines_UsedCode(StringBuilder SB)
    {
        SB.AppendLine("使用コード:");
        foreach (string s in SaveDataObject.usedCode)
        {
            if (string.Empty == s) { continue; }
            SB.AppendLine(s);
        }
        SB.AppendLine("end");
    }
}
