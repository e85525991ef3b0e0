/*
 * Exercises the save round trip through static state: each test resets it with Fresh.Start, sets
 * values on SaveDataObject and SelectedData, then writes GameData.dat in Fresh.SaveDir (or writes
 * it by hand) and reloads it through ReadBack. ReadBack must wipe SaveDataObject and reset its
 * loaded flag before adding a ReadSaveData component, and the flag is expected to be true after a
 * single Host.Frame. The cheat test stays in memory and covers count clamping and the mirrored
 * SelectedData.CheatCount.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests
{
    static string SaveFile { get { return Path.Combine(Fresh.SaveDir, "GameData.dat"); } }

    // What ReadSaveData loads at a new start of the program.
    static void ReadBack()
    {
        // Clearing first makes every assertion after the load depend on the file alone, not on
        // values left over from the write.
        SaveDataObject.Clear();
        // Reset so that the assertion below proves this load set the flag, not an earlier one.
        SaveDataObject.SaveDataLoaded = false;
        new GameObject("loader").AddComponent<ReadSaveData>();
        Host.Frame();
        Assert.True(SaveDataObject.SaveDataLoaded);
    }

    [Fact]
    public void SaveFileWrittenOnAClearIsReadBack()
    {
        Fresh.Start();
        SaveDataObject.PlayedCount = 5;
        SaveDataObject.ClearedCount = 3;
        SaveDataObject.Set_CheatItem(CHEAT_TYPE.TIMER, 4);
        SaveDataObject.Add_Chara_Unlocked("アカリ");
        SaveDataObject.usedCode.Add("CODE");
        SelectedData.Stage = new StageData(STAGE_TYPE.STANDARD, 3);
        SelectedData.Characters = new List<CHARACTER.CharacterData> { CHARACTER.CharacterLoader.ReadFile("akari") };
        // A null stage entry is left out of the file, and the stages after it are kept.
        SaveDataObject.Get_Dictionary_Stage(STAGE_TYPE.STANDARD)[1] = null;
        // The first write passes false and point (2,0,5); the second passes true and (4,0,1). Only
        // one point is read back, as (2,5) from x and z, so the second call is expected to leave
        // the stage's points unchanged.
        WriteSaveData.Write(false, new Vector3(2, 0, 5));
        WriteSaveData.Write(true, new Vector3(4, 0, 1));

        ReadBack();
        Assert.Equal(5, SaveDataObject.PlayedCount);
        Assert.Equal(3, SaveDataObject.ClearedCount);
        Assert.Equal(4, SaveDataObject.Get_Count_Cheat(CHEAT_TYPE.TIMER));
        Assert.True(SaveDataObject.Contains_Chara_Unlocked("アカリ"));
        Assert.True(SaveDataObject.Contains_UsedCode("CODE"));
        SaveData stage = SaveDataObject.Get_Stage_Data(new StageData(STAGE_TYPE.STANDARD, 3));
        Assert.Equal(new Vector2(2, 5), Assert.Single(stage.ClearedPoint).Get());
        Assert.Equal(new[] { "アカリ" }, stage.ClearedCharacter);
        // Stage 4 was never cleared, and stage 1 was nulled before the writes, so neither is
        // expected to come back from the file.
        Assert.Null(SaveDataObject.Get_Stage_Data(new StageData(STAGE_TYPE.STANDARD, 4)));
        Assert.Null(SaveDataObject.Get_Stage_Data(new StageData(STAGE_TYPE.STANDARD, 1)));

        // A null stage entry takes a clear again.
        SaveDataObject.Get_Dictionary_Stage(STAGE_TYPE.STANDARD)[1] = null;
        // With the same selected team, the clear is expected to fill the nulled slot with a fresh
        // entry holding exactly one point.
        SaveDataObject.Add_Stage_ClearedPoint(new StageData(STAGE_TYPE.STANDARD, 1), new SaveDataPoint(), SelectedData.Characters);
        Assert.Single(SaveDataObject.Get_Stage_Data(new StageData(STAGE_TYPE.STANDARD, 1)).ClearedPoint);
    }

    [Fact]
    public void DamagedSaveFileKeepsWhatParsesAndShortOrMissingFileLoadsNothing()
    {
        Fresh.Start();
        Directory.CreateDirectory(Fresh.SaveDir);
        // Each broken piece is expected to be skipped on its own: "x" as a number, the "a,b"
        // point, an unknown character name and "TIMER:x", while the valid lines around them still
        // load. The count after the final end marker must be ignored, since ClearedCount stays 7
        // and not 9, and TUTORIAL_02 maps to StageData(TUTORIAL, 2).
        File.WriteAllLines(SaveFile, new[] {
            "SAVED AT", "プレイ回数:x", "クリア回数:7", "ステージ名:TUTORIAL_02", "クリア座標:", "a,b", "1,2", "end",
            "クリアキャラ:", "だれか", "ハナ", "end", "ステージend", "チートアイテム:", "TIMER:x", "RESPAWN:3", "end", "セーブデータend", "クリア回数:9" });
        ReadBack();
        Assert.Equal(0, SaveDataObject.PlayedCount);
        Assert.Equal(7, SaveDataObject.ClearedCount);
        SaveData stage = SaveDataObject.Get_Stage_Data(new StageData(STAGE_TYPE.TUTORIAL, 2));
        Assert.Equal(new Vector2(1, 2), Assert.Single(stage.ClearedPoint).Get());
        Assert.Equal(new[] { "ハナ" }, stage.ClearedCharacter);
        Assert.Equal(0, SaveDataObject.Get_Count_Cheat(CHEAT_TYPE.TIMER));
        Assert.Equal(3, SaveDataObject.Get_Count_Cheat(CHEAT_TYPE.RESPAWN));

        // A header plus one count line is expected to load nothing, so ClearedCount stays at the
        // cleared value 0.
        File.WriteAllLines(SaveFile, new[] { "SAVED AT", "クリア回数:7" });
        ReadBack();
        Assert.Equal(0, SaveDataObject.ClearedCount);

        // A missing file must not throw, and the load still completes with defaults.
        File.Delete(SaveFile);
        ReadBack();
        Assert.Equal(0, SaveDataObject.ClearedCount);
    }

    [Fact]
    public void CheatCountsClampOnPlusAndFollowTheSelectedType()
    {
        Fresh.Start();
        // Traced counts: +120 from 0 reads 120, +1 on top of that reads 99, and -200 reads 0,
        // never going below zero.
        SaveDataObject.Plus_CheatItem(CHEAT_TYPE.TIMER, 120);
        Assert.Equal(120, SaveDataObject.Get_Count_Cheat(CHEAT_TYPE.TIMER));
        SaveDataObject.Plus_CheatItem(CHEAT_TYPE.TIMER, 1);
        Assert.Equal(99, SaveDataObject.Get_Count_Cheat(CHEAT_TYPE.TIMER));
        SaveDataObject.Plus_CheatItem(CHEAT_TYPE.TIMER, -200);
        Assert.Equal(0, SaveDataObject.Get_Count_Cheat(CHEAT_TYPE.TIMER));

        SelectedData.CheatType = CHEAT_TYPE.TIMER;
        // CheatCount follows Set_CheatItem only for the selected type: setting TIMER to 6 updates
        // it, while setting RESPAWN leaves it at 6.
        SaveDataObject.Set_CheatItem(CHEAT_TYPE.TIMER, 6);
        Assert.Equal(6, SelectedData.CheatCount);
        SaveDataObject.Set_CheatItem(CHEAT_TYPE.RESPAWN, 2);
        Assert.Equal(6, SelectedData.CheatCount);
        // NONE is never stored as a key.
        SaveDataObject.Set_CheatItem(CHEAT_TYPE.NONE, 1);
        Assert.False(SaveDataObject.Get_Dictionary_Cheat().ContainsKey(CHEAT_TYPE.NONE));
    }
}
