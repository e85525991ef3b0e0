/*
 * Checks unlock rules for stage locks, character icons and stage rewards against the static
 * SaveDataObject. Clear records one cleared point with an empty team, and Opens builds a new
 * UnlockObject, evaluates it and checks that the returned value matches isUnlocked. GettingReward
 * is wired to a banner prefab whose text and image children are assigned by Make.Add, so each
 * granted reward is expected to appear as a child of the parent transform.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UnlockTests
{
    static void Clear(STAGE_TYPE type, int number)
    {
        SaveDataPoint point = new SaveDataPoint();
        point.Set(1, 1);
        SaveDataObject.Add_Stage_ClearedPoint(new StageData(type, number), point, new List<CHARACTER.CharacterData>());
    }

    static bool Opens(STAGE_TYPE type, int number, bool first = false)
    {
        UnlockObject lockObject = new GameObject("lock").AddComponent<UnlockObject>();
        lockObject.Set(number, type);
        bool open = lockObject.UnlockOnStage(false, first);
        // Asserting here makes every Opens call check that the return value and the isUnlocked
        // field agree.
        Assert.Equal(open, lockObject.isUnlocked);
        return open;
    }

    [Fact]
    public void StagesOpenOnTheClearTheyNameAndAdvancedWaitsForTheLastStandard()
    {
        Fresh.Start();
        // Passing true as the first argument opens a lock that was never given a stage.
        Assert.True(new GameObject("forced").AddComponent<UnlockObject>().UnlockOnStage(true, false));
        // TUTORIAL 0 opens with the first flag and STANDARD 0 opens with no clears, while ADVANCED
        // 0 stays shut.
        Assert.True(Opens(STAGE_TYPE.TUTORIAL, 0, true));
        Assert.True(Opens(STAGE_TYPE.STANDARD, 0));
        Assert.False(Opens(STAGE_TYPE.ADVANCED, 0));
        Assert.False(Opens(STAGE_TYPE.STANDARD, 3));
        Clear(STAGE_TYPE.STANDARD, 3);
        Assert.True(Opens(STAGE_TYPE.STANDARD, 3));
        // Only the clear of STANDARD 16 opens ADVANCED 0; clearing STANDARD 3 opened just STANDARD
        // 3.
        Clear(STAGE_TYPE.STANDARD, 16);
        Assert.True(Opens(STAGE_TYPE.ADVANCED, 0));
    }

    [Fact]
    public void CharacterIconsUnlockHanaAlwaysAndOthersFromTheSave()
    {
        Fresh.Start();
        GameObject o = new GameObject("icon");
        UnlockButton unlocker = o.AddComponent<UnlockButton>();
        CharaIcon icon = Make.Add<CharaIcon>(o, "unlocker", unlocker);
        icon.data = CHARACTER.CharacterLoader.ReadFile("hana");
        // Hana unlocks with no save entry, whereas Akari needs her name in the save, after which
        // data.IsUnlocked is expected to be true as well.
        icon.Unlock();
        Assert.True(unlocker.isUnlocked);
        icon.data = CHARACTER.CharacterLoader.ReadFile("akari");
        icon.Unlock();
        Assert.False(unlocker.isUnlocked);
        SaveDataObject.Add_Chara_Unlocked("アカリ");
        icon.Unlock();
        Assert.True(unlocker.isUnlocked && icon.data.IsUnlocked);
        // Null data locks the button unless Unlock is passed true.
        icon.data = null;
        icon.Unlock();
        Assert.False(unlocker.isUnlocked);
        icon.Unlock(true);
        Assert.True(unlocker.isUnlocked);
    }

    [Fact]
    public void RewardsSkipOnceOnlyOnClearedStagesAndOwnedCharacters()
    {
        Fresh.Start();
        GameObject banner = Host.Prefab("banner");
        Make.Add<RewardBanner>(banner, "nameText", Make.Text("name", banner.transform), "DescriptionText", Make.Text("text", banner.transform), "itemImage", Make.Image("image", banner.transform));
        GameObject parent = new GameObject("banners");
        GettingReward getter = Make.Add<GettingReward>(parent, "Banner", banner, "Parent", parent.transform);
        // The count-0 TIMER reward and the NONE reward give neither a count nor a banner, so only
        // two banners are expected and TIMER ends at 2.
        var rewards = new List<RewardItem> {
            new RewardItem(REWARD_TYPE.CHEAT, "TIMER", 2, true), new RewardItem(REWARD_TYPE.CHEAT, "TIMER", 0),
            new RewardItem(REWARD_TYPE.CHARACTER, "ミホ"), new RewardItem(REWARD_TYPE.NONE, "x", 5) };
        SelectedData.Stage = new StageData(STAGE_TYPE.TUTORIAL, 2);

        Assert.True(getter.GetRewards(rewards));
        Assert.Equal(2, SaveDataObject.Get_Count_Cheat(CHEAT_TYPE.TIMER));
        Assert.True(SaveDataObject.Contains_Chara_Unlocked("ミホ"));
        Assert.Equal(new[] { "強制停止タイマー x2", "ミホ" }, parent.transform.Cast<Transform>().Select(t => t.Find("name").GetComponent<Text>().text));

        // Once the current stage TUTORIAL_02 is cleared, GetRewards returns false and the TIMER
        // count stays 2, so nothing is granted twice.
        Clear(STAGE_TYPE.TUTORIAL, 2);
        Assert.False(getter.GetRewards(rewards));
        Assert.Equal(2, SaveDataObject.Get_Count_Cheat(CHEAT_TYPE.TIMER));
    }
}
