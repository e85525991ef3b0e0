// The Game scene's jobs, played through the menus as a user does (TUTORIAL_01 unless said otherwise:
// 6x6, entrance (0,0), targets (3,2) and (5,4), one weak teacher who searches (3,2) first).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameJobTests
{
    const string Review = "レビュー文: よかったら評価してね!";

    static List<EnemyDataObject> Teachers() =>
        Host.SceneObjects().Select(o => o.GetComponent<EnemyDataObject>()).Where(e => e != null).ToList();
    static string SaveFile(string name) => File.ReadAllText(Path.Combine(Fresh.SaveDir, name));
    static int TimeLeft() => int.Parse(Regex.Match(Play.Screen, @"^残り時間: (\d+)$", RegexOptions.Multiline).Groups[1].Value);

    // From the title through character and stage select into the Game scene (only ハナ is picked).
    static void ToGame(string stage = "1")
    {
        Play.Tap("スタート");
        Play.Tap("次へ");
        Play.Tap(stage);
        Play.Tap("スタート");
        Assert.Contains("== Game ==", Play.Screen);
    }

    // Taps the map object of that name at (x,z).
    static void TapAt(string name, float x, float z)
    {
        Match m = Regex.Match(Play.Screen, @"^\[(\d+)\] " + Regex.Escape(name) + @" at \(" + x + "," + z + @"\)$", RegexOptions.Multiline);
        Assert.True(m.Success, "no " + name + " at (" + x + "," + z + ") in\n" + Play.Screen);
        Play.Do("tap " + m.Groups[1].Value);
    }

    static bool Shows(string name, float x, float z) => Play.Screen.Contains("] " + name + " at (" + x + "," + z + ")");

    static void WaitFor(string line, int seconds)
    {
        for (int i = 0; i < seconds && !Play.Shows(line); i++) Play.Do("wait 1");
        Assert.True(Play.Shows(line), "never showed " + line + " in\n" + Play.Screen);
    }

    // Hides on (3,2), which the teacher searches first, and ends the preparation: found within seconds.
    // Every game, a retry too, has its teacher again.
    static void Lose()
    {
        TapAt("隠れ場所(Clone)", 3, 2);
        Play.Tap("スキップ");
        Assert.Single(Teachers());
        WaitFor("ガイド文: 見つかっちゃった...", 10);
    }

    // Hides on (5,4), which a fixed wall keeps out of the teacher's way, ends the preparation and
    // waits out the action.
    static void Win()
    {
        TapAt("隠れ場所(Clone)", 5, 4);
        Play.Tap("スキップ");
        WaitFor("ガイド文: 先生を追い返した!!", 25);
    }

    [Fact]
    public void PreparationBuildsTheStageAndRunsOnlyOnceHiddenWithTheTeamsItems()
    {
        Play.Start();
        SaveDataObject.Add_Chara_Unlocked("アカリ");
        Play.Tap("スタート"); Play.Tap("ふたり"); Play.Tap("2人目"); Play.Tap("キャラアイコン(Clone)", 2); Play.Tap("次へ");
        Play.Tap("1"); Play.Tap("スタート");
        Assert.Equal(31, Regex.Matches(Play.Screen, @"\] ベッド\(Clone\) at").Count);
        Assert.True(Shows("隠れ場所(Clone)", 3, 2) && Shows("隠れ場所(Clone)", 5, 4));
        Assert.Equal(3, Regex.Matches(Play.Screen, @"\] 設置壁\(Clone\) at").Count);
        Assert.True(Play.Shows("ガイド文: をタップして隠れよう!") && Play.Shows("[2] スキップ \"準備をおわる\" (off)"));
        Play.Do("wait 1");
        Assert.Equal(30, TimeLeft());
        Assert.DoesNotContain("現在地", Play.Screen);

        TapAt("隠れ場所(Clone)", 5, 4);
        Assert.True(Play.Shows("現在地: ここに隠れている") && Play.Shows("ガイド文: つかうアイテムをタップしよう!"));
        Assert.Equal(new Vector3(5, 0.5f, 4), GameObject.Find("現在地").transform.localPosition);
        Play.Do("wait 1");
        Assert.Equal(29, TimeLeft());
        Assert.Equal(new[] { "1 WALL_NORMAL", "1 TRAP_DAMAGE", "2 WALL_STRONG", "2 TRAP_STOP" },
            Host.SceneObjects().Select(o => o.GetComponent<ItemButton>()).Where(b => b != null)
                .Select(b => b.transform.parent.parent.name.Replace("アイテムバー", "") + " " + b.item.type));
    }

    [Fact]
    public void ItemsArePlacedAndRemovedOnlyInThePreparationWhichSkipEnds()
    {
        Play.Start();
        ToGame();
        TapAt("隠れ場所(Clone)", 5, 4);
        Play.Tap("アイテム(Clone)", 2);
        Assert.True(Play.Shows("アイテム名: 罠　画鋲"));
        TapAt("ベッド(Clone)", 0, 3);
        TapAt("ベッド(Clone)", 0, 4);
        Assert.True(Shows("罠(Clone)", 0, 3) && !Shows("罠(Clone)", 0, 4));
        TapAt("罠(Clone)", 0, 3);
        Assert.DoesNotContain("罠(Clone)", Play.Screen);
        TapAt("ベッド(Clone)", 0, 4);

        Play.Tap("アイテム(Clone)", 1);
        attachableWallData wall = GameObject.FindGameObjectsWithTag("ATTACHABLEWALL").First(w => w.transform.position.x == 1.5f).GetComponent<attachableWallData>();
        TapAt("設置壁(Clone)", 1.5f, 3.5f);
        Assert.True(wall.isBuilt);
        TapAt("設置壁(Clone)", 1.5f, 3.5f);
        Assert.False(wall.isBuilt);
        TapAt("設置壁(Clone)", 1.5f, 3.5f);

        Assert.True(TimeLeft() > 15);
        Play.Tap("スキップ");
        Assert.True(Play.Shows("開始のお知らせ: アクション開始!") && Play.Shows("時間の説明: 残り"));
        TapAt("罠(Clone)", 0, 4);
        TapAt("設置壁(Clone)", 1.5f, 3.5f);
        Assert.True(Shows("罠(Clone)", 0, 4) && wall.isBuilt);
        Assert.False(Shows("設置壁(Clone)", 2.5f, 3.5f) || Shows("設置壁(Clone)", 4.5f, 1.5f));
    }

    [Fact]
    public void PauseStopsTheTimersAndTheTeacherUntilTappedAgain()
    {
        Play.Start();
        ToGame();
        TapAt("隠れ場所(Clone)", 5, 4);
        GameSystemController system = Play.Find<GameSystemController>();
        Play.Tap("ポーズ");
        float prepare = system.preparetionTime;
        Play.Do("wait 1");
        Assert.Equal(prepare, system.preparetionTime);
        Play.Tap("ポーズ");
        Play.Tap("スキップ");

        Play.Tap("ポーズ");
        Assert.True(Play.Shows("ポーズ中: ポーズ中 (もう一度ポーズで再開)"));
        float action = system.actionTime;
        Vector3 teacher = Teachers()[0].transform.position;
        Play.Do("wait 2");
        Assert.Equal(action, system.actionTime);
        Assert.Equal(teacher, Teachers()[0].transform.position);
        Play.Tap("ポーズ");
        Assert.DoesNotContain("ポーズ中", Play.Screen);
        Assert.True(system.actionTime < action && Teachers()[0].transform.position != teacher);
    }

    [Fact]
    public void TeacherComesInAtTheEntranceWalksToATargetAndADamageTrapTakesActionTime()
    {
        Play.Start();
        ToGame();
        TapAt("隠れ場所(Clone)", 5, 4);
        Transform teacher = Assert.Single(Teachers()).transform;
        Play.Do("wait 1");
        Assert.Equal(new Vector3(0, 0.1f, 0), teacher.position);
        Play.Tap("アイテム(Clone)", 2);
        TapAt("ベッド(Clone)", 1, 1);

        Play.Tap("スキップ");
        Assert.True(Play.Shows("ガイド文: 先生が来た!!"));
        Play.Do("wait 1.5");
        // 2 s of the action: the teacher is near (3,2), and the trap he crossed took its seconds away.
        Assert.True(Vector3.Distance(teacher.position, new Vector3(3, 0, 2)) < 1, teacher.position.ToString());
        Assert.True(TimeLeft() <= 14, Play.Screen);
    }

    [Fact]
    public void TimerCheatFreezesTheTeacherOnceDuringTheActionAndUsesUpOne()
    {
        Play.Start();
        SaveDataObject.Set_CheatItem(CHEAT_TYPE.TIMER, 1);
        ToGame();
        Assert.True(Play.Shows("タイマー残り個数: 1"));
        TapAt("隠れ場所(Clone)", 3, 2);
        Play.Tap("タイマーボタン");
        Assert.True(Play.Shows("タイマー残り個数: 1") && !Play.Screen.Contains("停止中"));

        Play.Tap("スキップ");
        Play.Tap("タイマーボタン");
        Assert.True(Play.Shows("停止中: 先生が止まっている!") && Play.Shows("タイマー残り個数: 0"), Play.Screen);
        Assert.Contains("タイマーボタン \"タイマーを使う\" (off)", Play.Screen);
        Assert.Equal(0, SaveDataObject.Get_Count_Cheat(CHEAT_TYPE.TIMER));
        Vector3 frozen = Teachers()[0].transform.position;
        int time = TimeLeft();
        Play.Do("wait 5");
        Assert.Equal(frozen, Teachers()[0].transform.position);
        Assert.True(TimeLeft() <= time - 5 && Play.Shows("タイマーの秒数: 1.0"), Play.Screen);
        Play.Do("wait 1");
        Assert.DoesNotContain("停止中", Play.Screen);
        Assert.NotEqual(frozen, Teachers()[0].transform.position);

        WaitFor("ガイド文: 見つかっちゃった...", 10);
        Assert.Contains("TIMER:0", SaveFile("GameData.dat"));
    }

    [Fact]
    public void TimeOutClearsTheStageWithItsRewardsAndRecordsIt()
    {
        Play.Start();
        ToGame();
        TapAt("隠れ場所(Clone)", 5, 4);
        Play.Do("wait 1");
        Assert.Contains("隠れ場所:5,0,4", SaveFile("TempData.dat"));
        Win();
        Assert.True(Play.Shows("成功メッセージ: クリア! 先生に見つからなかった!") && Play.Shows("報酬名: 強制停止タイマー x1"));
        Assert.DoesNotContain("失敗メッセージ", Play.Screen);
        string save = SaveFile("GameData.dat").Replace("\r", "");
        Assert.Contains("プレイ回数:1\nクリア回数:1\nステージ名:TUTORIAL_01\nクリア座標:\n5,4\nend\nクリアキャラ:\nハナ\nend\n", save);
        Assert.Contains("TIMER:1", save);
        Assert.Equal("", SaveFile("TempData.dat"));
    }

    [Fact]
    public void FoundEndsTheGameWithTheFailurePanelAndRecordsOnlyThePlay()
    {
        Play.Start();
        ToGame();
        Lose();
        Assert.True(Play.Shows("失敗メッセージ: ゲームオーバー"));
        Assert.DoesNotContain("成功メッセージ", Play.Screen);
        string save = SaveFile("GameData.dat");
        Assert.Contains("プレイ回数:1", save);
        Assert.Contains("クリア回数:0", save);
        Assert.DoesNotContain("ステージ名:", save);
        Assert.Equal("", SaveFile("TempData.dat"));
    }

    [Fact]
    public void RewardVideoOnTheFailurePanelGrantsOneTimerThenItsButtonHides()
    {
        Play.Start();
        ToGame();
        Lose();
        Assert.Contains("動画でタイマー \"動画を見てタイマーをもらう\"", Play.Screen);
        Assert.DoesNotContain("報酬名", Play.Screen);
        Play.Tap("動画でタイマー");
        Assert.True(Play.Shows("報酬名: 強制停止タイマー x1"), Play.Screen);
        Assert.DoesNotContain("動画でタイマー", Play.Screen);
        Assert.Equal(1, SaveDataObject.Get_Count_Cheat(CHEAT_TYPE.TIMER));
    }

    // Plays games lost on (3,2), each after the first by retrying; the review dialog may show only after the last.
    static bool LoseGames(int games)
    {
        for (int i = 0; i < games; i++)
        {
            Assert.False(Play.Screen.Contains("レビュー文"), "review after a game not a multiple of 3");
            if (Play.Screen.Contains("== Title ==")) ToGame(); else Play.Tap("もう一度");
            Lose();
        }
        return Play.Shows(Review);
    }

    [Fact]
    public void EveryThirdPlayAsksForAReviewUntilRatedOrDenied()
    {
        Play.Start();
        Assert.True(LoseGames(3));
        Play.Tap("あとで");
        Assert.True(LoseGames(3));
        Play.Tap("評価しない");
        Assert.False(Play.Shows(Review));
        Assert.False(LoseGames(3));

        Play.Start();
        Assert.True(LoseGames(3));
        string printed = Play.Printed(() => Play.Tap("評価する"));
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.game", printed);
        Assert.False(Play.Shows(Review));
    }

    [Fact]
    public void ShareNamesTheStageTheCharacterAndTheOutcome()
    {
        Play.Start();
        ToGame();
        Lose();
        string printed = Play.Printed(() => Play.Tap("シェア"));
        Assert.Contains("Share: 【先生、来ないで！】", printed);
        Assert.Contains("チュートリアル Lv1で、ハナは先生に見つかってしまった!", printed);
    }

    [Fact]
    public void ForceSetCountsThePlayerAsPlacedAndMultipliesTheActionTimeByFive()
    {
        Play.Start();
        ToGame();
        Play.Tap("強制配置");
        Assert.Contains("[2] スキップ \"準備をおわる\"\n", Play.Screen.Replace("\r", ""));
        Play.Do("wait 1");
        Assert.True(TimeLeft() < 20);
        Play.Tap("スキップ");
        Assert.True(Play.Shows("時間の説明: 残り") && Play.Shows("残り時間: 100"), Play.Screen);
    }

    [Fact]
    public void SoundsFollowTheButtonsTheTeachersTrapAndOneBgmAcrossScenes()
    {
        Play.Start();
        MusicPlay bgm = Play.Find<MusicPlay>();
        SystemSE se = Play.Find<SystemSE>();
        AudioSource click = se.GetComponent<AudioSource>();
        Assert.False(click.isPlaying);
        Play.Tap("スタート");
        Assert.True(click.isPlaying && click.clip.name == "tapped_small");
        Play.Tap("戻る");
        Assert.Contains("== Title ==", Play.Screen);
        Assert.Same(bgm, Play.Find<MusicPlay>());
        Assert.Same(se, Play.Find<SystemSE>());

        ToGame();
        Assert.Equal("tapped_small", click.clip.name);
        TapAt("隠れ場所(Clone)", 5, 4);
        Play.Tap("アイテム(Clone)", 2);
        TapAt("ベッド(Clone)", 1, 1);
        AudioSource loop = (AudioSource)typeof(EnemyController).GetField("source_TRAP_DAMAGE", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Play.Find<EnemyController>());
        EnemyDataObject teacher = Teachers()[0];
        Play.Tap("スキップ");
        var heard = new List<(bool onTrap, bool playing)>();
        for (int i = 0; i < 60; i++) { Host.Frame(); heard.Add((teacher.trapType == ITEM_TYPE.TRAP_DAMAGE, loop.isPlaying)); }
        Assert.Contains((true, true), heard);
        Assert.False(heard[0].playing || heard[^1].playing || heard[^1].onTrap);
    }

    [Fact]
    public void ClearOpensTheNextStageCountsTheClearAndUnlocksTheRewardCharacter()
    {
        Play.Start();
        var point = new SaveDataPoint();
        point.Set(3, 2);
        SaveDataObject.Add_Stage_ClearedPoint(new StageData(STAGE_TYPE.TUTORIAL, 1), point, new List<CHARACTER.CharacterData>());
        Play.Tap("スタート");
        Assert.Contains("[7] キャラアイコン(Clone) <locked> (off)", Play.Screen);
        Play.Tap("次へ");
        Assert.Contains("\"3\" (off)", Play.Screen);
        Play.Tap("2");
        Play.Tap("スタート");
        Win();
        Assert.True(Play.Shows("報酬名: アカリ"));

        Play.Tap("ステージ選択");
        Assert.Matches(@"番号: 2\r?\nクリア数: 1/2", Play.Screen);
        Assert.Contains("ステージボタン(Clone) \"3\"\n", Play.Screen.Replace("\r", ""));
        Play.Tap("戻る");
        Play.Tap("キャラアイコン(Clone)", 2);
        Assert.True(Play.Shows("キャラ名: アカリ"), Play.Screen);
    }
}
