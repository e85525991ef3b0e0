/*
 * Checks team slots, stage stepping and the time multiplier through the static SelectedData,
 * CharacterSelect and SystemData. Scene-move components are added to new GameObjects and their
 * serialized fields are filled by Make.Set, and each test that touches shared state begins with
 * Fresh.Start.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SelectionTests
{
    static CHARACTER.CharacterData Chara(string file) { return CHARACTER.CharacterLoader.ReadFile(file); }

    [Fact]
    public void TeamSlotsRefuseDuplicatesAndSlotsOutsideTheActiveCount()
    {
        Fresh.Start();
        SelectedData.ActiveCount = 2;
        // With an empty team, slot 1 is expected to land at index 0, and Miho later replaces Hana
        // there.
        Assert.True(SelectedData.Set_Chara(Chara("hana"), 1));
        Assert.Equal("ハナ", SelectedData.Characters[0].Name);
        // The same character is refused even for another slot, and slots 2 and -1 fall outside
        // ActiveCount 2.
        Assert.False(SelectedData.Set_Chara(Chara("hana"), 0));
        Assert.False(SelectedData.Set_Chara(Chara("akari"), 2));
        Assert.False(SelectedData.Set_Chara(Chara("akari"), -1));
        Assert.True(SelectedData.Set_Chara(Chara("akari"), 1));
        Assert.True(SelectedData.Set_Chara(Chara("miho"), 0));
        Assert.Equal(new[] { "ミホ", "アカリ" }, SelectedData.Characters.ConvertAll(c => c.Name));

        CharacterSelect.SetIndex(1);
        Assert.Equal(1, CharacterSelect.selectableIndex);

        // Lowering ActiveCount to 1 and then triggering the slot component trims the team to its
        // first member and copies the component's index into the selection.
        SelectedData.ActiveCount = 1;
        SceneMove_SetCharacterIndex slot = new GameObject("slot").AddComponent<SceneMove_SetCharacterIndex>();
        Make.Set(slot, "index", 0, "scenename", "CharacterSelect");
        slot.OnSceneMove_SetIndex();
        Assert.Equal(0, CharacterSelect.selectableIndex);
        Assert.Equal(new[] { "ミホ" }, SelectedData.Characters.ConvertAll(c => c.Name));
    }

    [Fact]
    public void NextStageStepsThroughTheTypesAndWraps()
    {
        Fresh.Start();
        SceneMove_SetStage next = new GameObject("next").AddComponent<SceneMove_SetStage>();
        Make.Set(next, "scenename", "StageInfo");
        var steps = new List<string>();
        SelectedData.Stage = new StageData(STAGE_TYPE.TUTORIAL, 3);
        // Each step crosses from the end of one type to number 1 of the next: TUTORIAL_03 +1 gives
        // TUTORIAL_04, then STANDARD_01, then STANDARD_02.
        for (int i = 0; i < 3; i++) { next.OnSceneMove_SetIncliment(1); steps.Add(SelectedData.Stage.StageName); }
        Assert.Equal(new[] { "TUTORIAL_04", "STANDARD_01", "STANDARD_02" }, steps);
        SelectedData.Stage = new StageData(STAGE_TYPE.STANDARD, 15);
        // Stepping +3 from STANDARD_15 also gives ADVANCED_01, so the excess is not carried into
        // the next type.
        next.OnSceneMove_SetIncliment(3);
        Assert.Equal("ADVANCED_01", SelectedData.Stage.StageName);
        SelectedData.Stage = new StageData(STAGE_TYPE.ADVANCED, 4);
        // Past ADVANCED_04 the stage wraps to TUTORIAL_01, and SelectedData.map is expected to
        // follow the new stage.
        next.OnSceneMove_SetIncliment(1);
        Assert.Equal("TUTORIAL_01", SelectedData.Stage.StageName);
        Assert.Equal("TUTORIAL_01", SelectedData.map.Name);
    }

    [Fact]
    public void TimeMultiplierIsOneAndAHalfOnlyForTwo()
    {
        // Only a count of 2 yields 1.5, while 0, 1 and 3 all yield 1.0.
        Assert.Equal(1.0f, SystemData.Get_TimeMultiPlex(1));
        Assert.Equal(1.5f, SystemData.Get_TimeMultiPlex(2));
        Assert.Equal(1.0f, SystemData.Get_TimeMultiPlex(0));
        Assert.Equal(1.0f, SystemData.Get_TimeMultiPlex(3));
    }
}
