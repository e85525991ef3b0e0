/*
 * Checks the readers that turn the game's text files into data: stage files into MAP.Map, enum and
 * item names through TryParse, line cleanup in ReadingFile, and character files into
 * CharacterData. Stage and character files are read by name; a missing file yields empty data
 * instead of an error. A stage file of the test's own covers comments, tabs, malformed lines and
 * the reward forms.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ParsingTests
{
    // A stage file of the test's own, in the StreamingAssets folder the game reads.
    static MAP.Map ReadStage(string body)
    {
        // The file goes into a TEST group beside the game's stage files, with its lines turned to
        // \r\n so every line reaches the parsers with a trailing \r.
        string dir = Path.Combine(Application.dataPath, "StreamingAssets", "Text", "Stage", "TEST");
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "TEST_01.dat"), body.Replace("\n", "\r\n"));
        return MAP.MapLoad.ReadFile("TEST_01");
    }

    [Fact]
    public void StageFileReadsIntoMapAndMissingStageGivesEmptyMap()
    {
        Fresh.Start();
        MAP.Map map = MAP.MapLoad.ReadFile("TUTORIAL_01");
        Assert.Equal("TUTORIAL_01", map.Name);
        Assert.Equal(20f, map.PreparetionTime);
        Assert.Equal(20f, map.ActionTime);
        // mapData is indexed by row, then column.
        Assert.Equal(6, map.mapData.Count);
        Assert.Equal(POINT_TYPE.ENTER, map.mapData[0][0].status);
        Assert.Equal(POINT_TYPE.BED, map.mapData[0][1].status);
        Assert.Equal(POINT_TYPE.NONE, map.mapData[2][3].status);
        Assert.Equal(new[] { new Vector3(3, 0, 2), new Vector3(5, 0, 4) }, map.TargetList.Select(t => t.TargetPosition));
        Assert.Equal(2, map.WallList.Count);
        Assert.Equal(3, map.AttachableWallList.Count);
        Assert.Equal(EnemyData.AI_TYPE.SEARCH_DEFAULT, map.EnemyDataList.Single().AI);
        RewardItem reward = map.rewardList.Single();
        Assert.Equal((REWARD_TYPE.CHEAT, "TIMER", 1, true), (reward.Type, reward.Name, reward.Number, reward.isOnce));

        // A missing stage gives an empty name and no rows.
        MAP.Map none = MAP.MapLoad.ReadFile("TUTORIAL_99");
        Assert.Equal("", none.Name);
        Assert.Empty(none.mapData);
    }

    [Fact]
    public void WallCornersCommentsEnemiesAndRewardForms()
    {
        Fresh.Start();
        // The body mixes comments and tabs, a one-row map, numeric and non-numeric wall corners,
        // enemy lines with one malformed, every reward form, and a 準備 line after ステージend.
        MAP.Map map = ReadStage(
            "// a comment line\n準備: 10 // after a comment\nアクション:\t15\nマップ\n1d\nマップend\n" +
            "壁\n3,0^3,1.5\n1,2,3^4,4\nx,1^2,2\n壁end\n設置壁\n0,0^0,2\n設置壁end\n" +
            "敵\n通常_弱:2\n幽霊:1\n遠\n敵end\n報酬:\nCHARACTER,アカリ\nCHEAT,TIMER,2\nCHEAT,TIMER,1,N\nCHEAT\n報酬end\nステージend\n準備:99\n");
        // Only the first 準備 counts; the one after ステージend is not read.
        Assert.Equal(10f, map.PreparetionTime);
        Assert.Equal(15f, map.ActionTime);
        // The second map cell is a target that is inactive, and an inactive target is not added to
        // TargetList.
        Assert.Empty(map.TargetList);
        Assert.Equal(POINT_TYPE.TARGET, map.mapData[0][1].status);
        Assert.False(map.mapData[0][1].isActiveAction);
        // Three wall lines give two walls. The corner numbers are converted rather than copied:
        // the first line's 3,0 and 3,1.5 come out as the points below.
        Assert.Equal(2, map.WallList.Count);
        Assert.Equal(new Vector3(2.5f, 0, -0.5f), map.WallList[0].StartPoint);
        Assert.Equal(new Vector3(2.5f, 0, 1.5f), map.WallList[0].EndPoint);
        Assert.Equal(new Vector3(0, 0, 0.5f), map.WallList[1].StartPoint);
        Assert.Equal(new Vector3(-0.5f, 0, 1.5f), map.AttachableWallList[0].EndPoint);
        // Three enemy lines give two enemies.
        Assert.Equal(2, map.EnemyDataList.Count);
        // A character reward has count 0. CHEAT,TIMER,2 has isOnce false, CHEAT,TIMER,1,N has
        // isOnce true, and the bare CHEAT line gives no reward.
        Assert.Equal(new[] { (REWARD_TYPE.CHARACTER, "アカリ", 0, false), (REWARD_TYPE.CHEAT, "TIMER", 2, false), (REWARD_TYPE.CHEAT, "TIMER", 1, true) },
            map.rewardList.Select(r => (r.Type, r.Name, r.Number, r.isOnce)));
    }

    [Fact]
    public void TryParseAcceptsExactNamesWithCarriageReturnAndRejectsOthers()
    {
        // A trailing \r is accepted, as lines from \r\n files carry one, but other case and
        // leading spaces are not.
        Assert.True(TryParse.STAGE_TYPE_TryParse("ADVANCED\r", out STAGE_TYPE stage));
        Assert.Equal(STAGE_TYPE.ADVANCED, stage);
        Assert.False(TryParse.STAGE_TYPE_TryParse("advanced", out stage));
        // On failure the out value is NONE.
        Assert.Equal(STAGE_TYPE.NONE, stage);
        Assert.True(TryParse.PHASE_TryParse("PREPARETION", out Phase phase));
        // NONE itself is refused as a phase.
        Assert.False(TryParse.PHASE_TryParse("NONE", out phase));
        Assert.True(TryParse.REWARD_TYPE_TryParse("CHARACTER", out REWARD_TYPE reward));
        Assert.False(TryParse.REWARD_TYPE_TryParse(" CHEAT", out reward));
        Assert.True(TryParse.CHEAT_TYPE_TryParse("TIMER\r", out CHEAT_TYPE cheat));
        // Failing for NONE still gives an item equal to CheatClass.NONE.
        Assert.False(TryParse.CheatItem_TryParse_OnType(CHEAT_TYPE.NONE, out CheatItem none));
        Assert.True(none.itemEquals(CheatClass.NONE));
        Assert.True(TryParse.ITEM_TYPE_TryParse("WALL_DAMAGE", out ITEM_TYPE itemType));
        Assert.Equal(ITEM_TYPE.WALL_DAMAGE, itemType);

        // Each letter gives the shared ItemData object at the same place in items; a lowercase
        // letter fails and gives Items.NONE.
        string letters = "WRPSDL";
        ItemData[] items = { Items.WALL_NORMAL, Items.WALL_STRONG, Items.WALL_DAMAGE, Items.TRAP_STOP, Items.TRAP_DAMAGE, Items.TRAP_SLOW };
        for (int i = 0; i < letters.Length; i++)
        {
            Assert.True(TryParse.Item_TryParse_OnChar(letters[i], out ItemData item));
            Assert.Same(items[i], item);
        }
        Assert.False(TryParse.Item_TryParse_OnChar('w', out ItemData noItem));
        Assert.Same(Items.NONE, noItem);

        // An enemy name is matched with its 敵_ prefix, so 通常_弱 alone fails.
        Assert.True(TryParse.Enemy_TryParse_OnString("敵_アイテム破壊_強\r", out EnemyData enemy));
        Assert.Same(Enemies.BREAKER_STRONG, enemy);
        Assert.False(TryParse.Enemy_TryParse_OnString("通常_弱", out enemy));
    }

    [Fact]
    public void ReadingFileDropsSpacesTabsAndComments()
    {
        // Spaces and tabs are removed everywhere, and the text from // on is cut, so " 準備 :\t20 //
        // 秒" becomes "準備:20".
        Assert.Equal("準備:20", ReadingFile.Remove_Tab_Comment(" 準備 :\t20 // 秒", "//"));
        Assert.Equal("", ReadingFile.Remove_Tab_Comment("\t// 全部コメント", "//"));
        // The line is cleaned before the check, so "マップ end//x" passes and rest holds the cleaned
        // text; a line that is all comment fails.
        Assert.True(ReadingFile.Normalize_Check_StartWith("マップ end//x", "マップend", out string rest));
        Assert.Equal("マップend", rest);
        Assert.False(ReadingFile.Normalize_Check_StartWith("//マップend", "マップend", out rest));
    }

    [Fact]
    public void CharacterFileGivesNameNumberAndItems()
    {
        Fresh.Start();
        // A character file is read by its file name.
        CHARACTER.CharacterData hana = CHARACTER.CharacterLoader.ReadFile("hana");
        Assert.Equal("ハナ", hana.Name);
        Assert.Equal(1, hana.Number);
        Assert.Equal(new[] { ITEM_TYPE.WALL_NORMAL, ITEM_TYPE.TRAP_DAMAGE }, hana.ItemList.Select(i => i.type));

        // A missing character file still gives data carrying the asked name and no items.
        CHARACTER.CharacterData nobody = CHARACTER.CharacterLoader.ReadFile("nobody");
        Assert.Equal("nobody", nobody.FileName);
        Assert.Empty(nobody.ItemList);
    }
}
