// The menu jobs and the resume of a game, played through the screen as a user plays them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuJobTests
{
    /// <summary>
    /// Both paths follow Fresh.SaveDir, so they point into whichever save folder the current start
    /// uses.
    /// </summary>
    static string SaveFile { get { return Path.Combine(Fresh.SaveDir, "GameData.dat"); } }
    static string TempFile { get { return Path.Combine(Fresh.SaveDir, "TempData.dat"); } }

    // A new start of the program whose save folder holds a GameData.dat (WriteSaveData's layout) with these lines.
    static void StartWithSave(params string[] lines)
    {
        Fresh.Start();
        // CreateDirectory makes the folder when absent and does nothing when it exists, so the
        // write below never meets a missing folder.
        Directory.CreateDirectory(Fresh.SaveDir);
        // The SAVED AT header and the closing セーブデータend frame the given lines, and Play.Title then
        // starts the program on this file.
        File.WriteAllLines(SaveFile, new[] { "SAVED AT : 0:00:00" }.Concat(lines).Append("セーブデータend"));
        Play.Title();
    }

    // A new start of the program that keeps the save folder of the last one.
    static void StartAgainKeepingSaves()
    {
        // Fresh.Start sets up a folder of its own, so the old folder is kept here and put back
        // after it.
        string dir = Fresh.SaveDir;
        Fresh.Start();
        Fresh.SaveDir = dir;
        // The program's persistent and cache paths are pointed at the kept folder too; resetting
        // SaveDir alone changes only where the tests look.
        Environment.SetEnvironmentVariable("HIDE_PERSISTENT_DATA_PATH", dir);
        Environment.SetEnvironmentVariable("HIDE_TEMPORARY_CACHE_PATH", Path.Combine(dir, "cache"));
        Play.Title();
    }

    static string[] Cleared(string stage, string point)
    {
        // One cleared-stage record: the stage, the hiding place cleared as "x,z", and the clearing
        // character, with each list closed by end and the record by ステージend.
        // Cleared("TUTORIAL_01", "3,2") marks the hiding place at (3,2) cleared, which stage info
        // later counts as 1/2.
        return new[] { "ステージ名:" + stage, "クリア座標:", point, "end", "クリアキャラ:", "ハナ", "end", "ステージend" };
    }

    // The texts of the shown lines "name: text", in screen order.
    static string[] Values(string name)
    {
        // The trailing \r is stripped so both line endings match, and the prefix cut is the name
        // plus ": ". For name ページ, the line "ページ: 1" gives "1".
        return Play.Screen.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.StartsWith(name + ": "))
            .Select(l => l.Substring(name.Length + 2)).ToArray();
    }

    // The listed tappables called name: their numbers, the pictures on those without a label, and whether they are off.
    static List<(string number, string picture, bool off)> Listed(string name)
    {
        // A match is a whole line "[n] name", then either a quoted label or a <picture>, then an
        // optional " (off)". Group 2 is empty for a labelled line, so picture is "" there. For
        // example, "[5] キャラアイコン(Clone) <locked> (off)" gives ("5", "locked", true).
        return Regex.Matches(Play.Screen, @"^\[(\d+)\] " + Regex.Escape(name) + @"(?: ""[^""]*""| <([^>]*)>)?( \(off\))?\r?$", RegexOptions.Multiline)
            .Select(m => (m.Groups[1].Value, m.Groups[2].Value, m.Groups[3].Success)).ToList();
    }

    static void Type(string field, string text)
    {
        // Single fails the test unless exactly one field of that name is listed, so typed text
        // cannot land in a different field.
        Play.Do("type " + Listed(field).Single().number + " " + text);
    }

    // The stage buttons shown: "n", or "n off" when locked.
    static string[] StageButtons()
    {
        // Only digit labels are taken, and a following " (off)" marks a locked stage. So
        // ステージボタン(Clone) "3" (off) gives "3 off".
        return Regex.Matches(Play.Screen, @"ステージボタン\(Clone\) ""(\d+)""( \(off\))?")
            .Select(m => m.Groups[1].Value + (m.Groups[2].Success ? " off" : "")).ToArray();
    }

    static Vector3[] Teachers()
    {
        // Teachers are the scene objects carrying an EnemyDataObject, in scene order; the continue
        // test pairs that order with the TempData.dat order.
        return Host.SceneObjects().Where(o => o.GetComponent<EnemyDataObject>() != null).Select(o => o.transform.localPosition).ToArray();
    }

    // The teachers' places in a TempData.dat, and whether each had a goal then.
    static (Vector3 place, bool goal)[] RecordedTeachers(string temp)
    {
        // A teacher record is a 目標位置 line directly followed by a 位置 line, read in file order; a
        // goal of -1,-1,-1 counts as no goal.
        return Regex.Matches(temp, @"目標位置:(\S+)\r?\n位置:(\S+)").Select(m => (Vector(m.Groups[2].Value), m.Groups[1].Value != "-1,-1,-1")).ToArray();
    }

    static Vector3 Vector(string xyz)
    {
        // "5,0,4" becomes (5,0,4); with fewer than three parts, indexing throws.
        float[] f = xyz.Split(',').Select(float.Parse).ToArray();
        return new Vector3(f[0], f[1], f[2]);
    }

    static void AssertSamePlaces(Vector3[] expected, Vector3[] actual)
    {
        Assert.Equal(expected.Length, actual.Length);
        // Places are paired in order and may differ by up to 0.001, which allows for rounding when
        // positions are written out as text and read back.
        for (int i = 0; i < expected.Length; i++) Assert.InRange(Vector3.Distance(expected[i], actual[i]), 0f, 0.001f);
    }

    // Tutorial 2 (two teachers) with Hana hidden at (5,4), a thumbtack trap on the bed at (0,3), the preparation
    // skipped and the teachers walking past an autosave; returns the TempData.dat then written.
    static string LeaveAGameRunning()
    {
        Play.Start();
        Play.Tap("スタート");
        Play.Tap("次へ");
        // Tutorial stage 1 is opened, and 次のステージ then steps to tutorial stage 2.
        Play.Tap("1");
        Play.Tap("次のステージ");
        Play.Tap("スタート");
        Play.Tap("隠れ場所(Clone)", 2);
        Play.Tap("アイテム(Clone)", 2);
        Play.Tap("ベッド(Clone)", 3);
        // The trap must stand before skipping, so the resumed game can be checked for it.
        Assert.Contains("] 罠(Clone) at (0,3)", Play.Screen);
        Play.Tap("スキップ");
        // Together with the half second that each Do runs, this lets the action phase go on until
        // TempData.dat is written.
        Play.Do("wait 1.5");
        string temp = File.ReadAllText(TempFile);
        // The phase line shows the file was written during the action phase, not during
        // preparation.
        Assert.Contains("フェーズ:ACTION", temp);
        return temp;
    }

    [Fact]
    public void HowToOpensOnAFirstRunAndItsPagesTurnToTheSixItems()
    {
        Play.Start();
        // With no save file, the rules page opens on the title by itself.
        Assert.True(Play.Shows("ページ: 1"));
        Assert.Single(Values("ルール説明"));
        Assert.Empty(Values("アイテム名"));
        Play.Tap("次へ");
        Assert.True(Play.Shows("ページ: 2"));
        Assert.Empty(Values("ルール説明"));
        Assert.Equal(new[] { "壁　ノーマル", "壁　レンガ", "壁　スパイク", "罠　粘着シート", "罠　画鋲", "罠　ヌメヌメ" }, Values("アイテム名"));
        Assert.Equal(new[] { "道をふさいで通れなくする。", "道をふさいで通れなくする。より壊れにくい。", "道をふさいで通れなくする。壊れる際に時間を減らせる。",
            "踏んだ先生を中央に寄せ数秒拘束する。先生に壊されない。", "先生が踏んでいる間時間を減らす。一定量踏むと壊れる。", "踏んでいる先生の動きを遅くする。" }, Values("アイテム説明文"));
        // The pages wrap: 次へ on page 2 returns to page 1, and 前へ on page 1 goes to page 2.
        Play.Tap("次へ");
        Assert.True(Play.Shows("ページ: 1"));
        Play.Tap("前へ");
        Assert.True(Play.Shows("ページ: 2"));
        Play.Tap("閉じる");
        Assert.Empty(Values("ページ"));
        Play.Tap("遊び方");
        Assert.True(Play.Shows("ページ: 1"));

        // A save with a play count keeps the rules page from opening by itself.
        StartWithSave("プレイ回数:1");
        Assert.Empty(Values("ページ"));
    }

    [Fact]
    public void CodeGrantsTimersAndNagiOnceAndTheButtonGoesWhenAllCodesAreUsed()
    {
        // Any code from the list will do; the remaining codes are spent later so that every code
        // is used.
        string code = Privilege.privilegeList.Keys.First();
        Play.Start();
        Play.Tap("コード入力");
        Type("コード欄", "nope");
        Play.Tap("決定");
        Assert.Equal(new[] { "コードが正しくありません。" }, Values("結果"));
        Play.Tap("コード入力"); // closes the dialog, and opens it again with the field and the result cleared
        Play.Tap("コード入力");
        Assert.Empty(Values("結果"));
        Type("コード欄", "");
        Play.Tap("決定");
        Assert.Equal(new[] { "コードが正しくありません。" }, Values("結果"));
        // A wrong or empty code writes nothing: the save file does not appear until a code is
        // accepted.
        Assert.False(File.Exists(SaveFile));

        Type("コード欄", code);
        Play.Tap("決定");
        Assert.Equal(new[] { "強制停止タイマー x3", "ナギ" }, Values("報酬名"));
        // The grant is saved at once, with the timer count, the unlocked character and the used
        // code each as a line.
        string[] saved = File.ReadAllLines(SaveFile);
        Assert.Contains("TIMER:3", saved);
        Assert.Contains("ナギ", saved);
        Assert.Contains(code, saved);
        Play.Tap("OK");
        // The field still holds the accepted code, so 決定 sends it again and it is refused with no
        // rewards listed.
        Play.Tap("決定");
        Assert.Equal(new[] { "すでにアンロックされています。" }, Values("結果"));
        Assert.Empty(Values("報酬名"));
        foreach (string other in Privilege.privilegeList.Keys.Skip(1)) { Type("コード欄", other); Play.Tap("決定"); }

        // Going to the menu and back rebuilds the title.
        Play.Tap("スタート");
        Play.Tap("戻る");
        Assert.Contains("== Title ==", Play.Screen);
        // The single スタート shows that the title was built, so the missing code button means every
        // code is used rather than the screen not being drawn.
        Assert.Single(Listed("スタート"));
        Assert.Empty(Listed("コード入力"));
    }

    [Fact]
    public void ShareFromTheTitleCarriesThePlayCountAndTheStoreUrl()
    {
        StartWithSave("プレイ回数:7");
        // The share text goes to standard output, so Printed collects it during the tap.
        string shared = Play.Printed(() => Play.Tap("シェア"));
        Assert.Contains("Share: 【先生、来ないで！】", shared);
        Assert.Contains("現在7回プレイ中!", shared);
        Assert.Contains("https://play.google.com/store/apps/details?id=com.example.game", shared);
    }

    [Fact]
    public void DeleteSaveShowsOnlyInADebugBuildAndResetsTheSave()
    {
        Play.Start();
        // Outside a debug build the delete button is absent.
        Assert.Empty(Listed("セーブ削除"));
        // The variable has to be in place before the program starts, so StartWithSave comes after
        // it; finally clears it so later tests see a normal build.
        Environment.SetEnvironmentVariable("HIDE_DEBUG_BUILD", "1");
        try
        {
            StartWithSave("プレイ回数:4", "チートアイテム:", "TIMER:5", "end", "アンロックキャラ:", "ハナ", "ナギ", "end");
            Play.Tap("セーブ削除");
            string[] saved = File.ReadAllLines(SaveFile);
            // Only the header and the end marker remain, so the play count, the timers and the
            // unlocked characters are all gone.
            Assert.Equal(2, saved.Length);
            Assert.StartsWith("SAVED AT", saved[0]);
            Assert.Equal("セーブデータend", saved[1]);
            Play.Tap("スタート");
            Play.Tap("次へ");
            Play.Tap("1");
            // The five timers from the save show as 0 after the delete.
            Assert.True(Play.Shows("タイマー所持数: 0"));
        }
        finally { Environment.SetEnvironmentVariable("HIDE_DEBUG_BUILD", null); }
    }

    [Fact]
    public void WithOneCharacterUnlockedTwoIsRefusedAndLockedIconsCannotBePicked()
    {
        Play.Start();
        Play.Tap("スタート");
        Assert.True(Play.Shows("キャラ名: ハナ"));
        var icons = Listed("キャラアイコン(Clone)");
        // Eight icons in all: ハナ's picture first, then seven locked and off icons.
        Assert.Equal(new[] { ("hana_thumb_S", false) }.Concat(Enumerable.Repeat(("locked", true), 7)), icons.Select(i => (i.picture, i.off)));
        // Tapping an off icon is refused by the command, not silently ignored.
        Assert.Equal("refused: not tappable now", Program.Command("tap " + icons[1].number));
        Play.Tap("ふたり");
        Assert.Equal(new[] { "ふたりで遊ぶには、キャラクターを2人以上解放してください。" }, Values("エラー"));
        // When two-player play is refused, the second-slot button stays hidden.
        Assert.Empty(Listed("2人目"));

        // The selection is cleared from outside; after a short wait the screen follows it, and 次へ
        // stays off until an icon is picked.
        SelectedData.Characters.Clear();
        Play.Do("wait 0.1");
        Assert.True(Listed("次へ").Single().off);
        Play.Tap("キャラアイコン(Clone)");
        Assert.False(Listed("次へ").Single().off);
        Assert.True(Play.Shows("キャラ名: ハナ"));
    }

    [Fact]
    public void WithTwoUnlockedTheSecondSlotIsPickedThroughItsButton()
    {
        // Two unlocked characters let ふたり be accepted.
        StartWithSave("アンロックキャラ:", "ハナ", "アカリ", "end");
        Play.Tap("スタート");
        Assert.Empty(Values("エラー"));
        Assert.Empty(Listed("2人目"));
        Play.Tap("ふたり");
        Play.Tap("2人目");
        // The second slot starts empty, shown as ---.
        Assert.True(Play.Shows("キャラ名: ---"));
        Assert.Equal(new[] { "hana_thumb_S", "akari_thumb_S", "locked" }, Listed("キャラアイコン(Clone)").Take(3).Select(i => i.picture));
        Play.Tap("キャラアイコン(Clone)", 2);
        Assert.True(Play.Shows("キャラ名: アカリ"));
        // Each character brings its own two items, so switching slots changes the list.
        Assert.Equal(new[] { "壁　レンガ", "罠　粘着シート" }, Values("アイテム名"));
        Play.Tap("1人目");
        Assert.True(Play.Shows("キャラ名: ハナ"));
        Assert.Equal(new[] { "壁　ノーマル", "罠　画鋲" }, Values("アイテム名"));
        // The selection follows slot order, whatever order the slots were filled in.
        Assert.Equal(new[] { "ハナ", "アカリ" }, SelectedData.Characters.Select(c => c.Name));
    }

    [Fact]
    public void StageTabsListTheirStagesAndAStageOpensOnTheClearBeforeIt()
    {
        StartWithSave(Cleared("TUTORIAL_01", "3,2").Concat(Cleared("STANDARD_03", "1,1")).ToArray());
        Play.Tap("スタート");
        Play.Tap("次へ");
        // A stage opens on a clear of the stage before it, not on its own clear. Here tutorial 2
        // is open after tutorial 1's clear, and in the standard tab stage 4 is open after stage
        // 3's clear while stage 3 itself stays off.
        Assert.Equal(new[] { "1", "2", "3 off", "4 off" }, StageButtons());
        // Each count is cleared hiding places over the stage's total, so tutorial 1's single clear
        // of two shows as 1/2.
        Assert.Equal(new[] { "1/2", "0/2", "0/2", "0/2" }, Values("クリア数"));
        Play.Tap("スタンダード");
        Assert.Equal(Enumerable.Range(1, 16).Select(n => n == 1 || n == 4 ? n + "" : n + " off"), StageButtons());
        string[] counts = Values("クリア数");
        Assert.Equal(16, counts.Length);
        // Index 2 is standard stage 3, the only standard stage with a clear.
        Assert.Equal("1/2", counts[2]);
        Assert.All(counts.Where((c, i) => i != 2), c => Assert.StartsWith("0/", c));
        Play.Tap("アドバンス");
        // With no advanced clears, only its first stage is open, and each advanced stage counts
        // three hiding places.
        Assert.Equal(new[] { "1", "2 off", "3 off", "4 off" }, StageButtons());
        Assert.Equal(new[] { "0/3", "0/3", "0/3", "0/3" }, Values("クリア数"));
    }

    [Fact]
    public void StageInfoShowsTheStageItsTimesForOneAndTwoAndStepsToTheNextStage()
    {
        // The save holds two timers, two unlocked characters, and clears of tutorial 1 and
        // tutorial 3.
        StartWithSave(new[] { "チートアイテム:", "TIMER:2", "end", "アンロックキャラ:", "ハナ", "アカリ", "end" }
            .Concat(Cleared("TUTORIAL_01", "3,2")).Concat(Cleared("TUTORIAL_03", "1,1")).ToArray());
        Play.Tap("スタート");
        Play.Tap("次へ");
        Play.Tap("1");
        // For one player the times are those of the stage file, and the timer count comes from the
        // save.
        Assert.Equal(new[] { "チュートリアルLv1", "20", "20", "1/2", "2" },
            new[] { "ステージ名", "準備時間", "行動時間", "クリアした隠れ場所", "タイマー所持数" }.Select(n => Values(n).Single()));
        Assert.Empty(Values("時間延長"));
        Assert.Contains("] 隠れ場所(Clone) at (3,2)", Play.Screen);
        Assert.Contains("] 隠れ場所(Clone) at (5,4)", Play.Screen);
        // The preview shows tutorial 1's three attachable walls as placed walls.
        Assert.Equal(3, Regex.Matches(Play.Screen, @"\] 設置壁\(Clone\) at").Count);

        // The test goes back to character select to pick two players, then opens tutorial 4.
        Play.Tap("もどる");
        Play.Tap("戻る");
        Play.Tap("ふたり");
        Play.Tap("2人目");
        Play.Tap("キャラアイコン(Clone)", 2);
        Play.Tap("次へ");
        Play.Tap("4");
        Assert.Equal(new[] { "チュートリアルLv4", "30", "45" }, new[] { "ステージ名", "準備時間", "行動時間" }.Select(n => Values(n).Single()));
        // The 時間延長 line appears only when two characters play.
        Assert.Equal(new[] { "2人なので時間が1.5倍!" }, Values("時間延長"));
        // From the last tutorial stage, 次のステージ moves on to the first standard stage.
        Play.Tap("次のステージ");
        Assert.Equal(new[] { "スタンダードLv1" }, Values("ステージ名"));
    }

    [Fact]
    public void ContinueResumesTheGameWhereItWasSavedAndPaused()
    {
        string temp = LeaveAGameRunning();
        // The new start keeps the folder, so it finds the autosave left by the running game.
        StartAgainKeepingSaves();
        Play.Tap("スタート");
        // A TempData.dat that holds a game makes スタート ask whether to continue.
        Assert.True(Play.Shows("つづきメッセージ: 前回のつづきから遊びますか？"));
        Play.Tap("つづきから");
        Assert.Contains("== Game ==", Play.Screen);
        Assert.Equal("TUTORIAL_02", SelectedData.Stage.StageName);
        // Hana is back at her hiding place (5,4), with height 0.
        Assert.Equal(new Vector3(5, 0, 4), TargetController.PlayerPosition);
        Assert.Contains("] 罠(Clone) at (0,3)", Play.Screen);
        Assert.Equal(new[] { "残り" }, Values("時間の説明"));
        // There is no skip button, because the game resumes in the action phase.
        Assert.Empty(Listed("スキップ"));
        // The shown time is the saved remaining time rounded up, so a saved 18.3 would show as 19.
        string left = Math.Ceiling(float.Parse(Regex.Match(temp, @"制限時間:(\S+)").Groups[1].Value)).ToString();
        Assert.Equal(new[] { left }, Values("残り時間"));
        var recorded = RecordedTeachers(temp);
        Vector3[] resumed = Teachers();
        Assert.Equal(recorded.Length, resumed.Length);
        // Only the teachers that had a goal: EnemyAI.Start sends one without a goal to an entrance again.
        AssertSamePlaces(recorded.Where(t => t.goal).Select(t => t.place).ToArray(), resumed.Where((p, i) => recorded[i].goal).ToArray());

        // The resumed game starts paused: a second passes with neither the time nor the teachers
        // changing.
        Play.Do("wait 1");
        Assert.Single(Values("ポーズ中"));
        Assert.Equal(new[] { left }, Values("残り時間"));
        AssertSamePlaces(resumed, Teachers());
        // Unpausing lets the time run down and the first teacher move.
        Play.Tap("ポーズ");
        Play.Do("wait 1");
        Assert.Empty(Values("ポーズ中"));
        Assert.True(int.Parse(Values("残り時間").Single()) < int.Parse(left));
        Assert.NotEqual(resumed[0], Teachers()[0]);
    }

    [Fact]
    public void StartOverEmptiesTheTempDataAndGoesToCharacterSelect()
    {
        LeaveAGameRunning();
        StartAgainKeepingSaves();
        Play.Tap("スタート");
        // はじめから empties TempData.dat, so the next start skips the continue dialog.
        Play.Tap("はじめから");
        Assert.Contains("== CharacterSelect ==", Play.Screen);
        Assert.Equal("", File.ReadAllText(TempFile));
        StartAgainKeepingSaves();
        Play.Tap("スタート");
        Assert.Contains("== CharacterSelect ==", Play.Screen);
    }

    [Fact]
    public void ADamagedStageLineOpensNoDialogAndGoesToCharacterSelect()
    {
        string temp = LeaveAGameRunning();
        // A stage name that names no stage makes the autosave unusable: no dialog is shown, the
        // game goes straight to character select, and the file is emptied.
        File.WriteAllText(TempFile, temp.Replace("ステージ:TUTORIAL_02", "ステージ:TUTORIAL"));
        StartAgainKeepingSaves();
        Play.Tap("スタート");
        Assert.Contains("== CharacterSelect ==", Play.Screen);
        Assert.Equal("", File.ReadAllText(TempFile));
    }
}
