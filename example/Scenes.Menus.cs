// The menu scenes: Title, CharacterSelect and StageSelect.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    static void Title()
    {
        // The system sound clips each carry only a name, and all of them play through the one
        // AudioSource added on the same object.
        GameObject se = Make.Obj("SEController", null, "SEController");
        AudioSource seSource = Make.Add<AudioSource>(se);
        Make.Add<SystemSE>(se, "TAPPED_LARGE", MenuClip("tapped_large"), "TAPPED_SMALL", MenuClip("tapped_small"),
            "REVERSE", MenuClip("reverse"), "SUCCESS", MenuClip("success"), "FAILURE", MenuClip("failure"),
            "ERROR", MenuClip("error"), "INTRO_LARGE", MenuClip("intro_large"), "INTRO_SMALL", MenuClip("intro_small"),
            "source", seSource);

        GameObject bgm = Make.Obj("BGM");
        AudioClip music = MenuClip("bgm");
        // The same clip goes to MusicPlay and to a looping AudioSource on the same object.
        Make.Add<MusicPlay>(bgm, "BGM", music, "source", Make.Add<AudioSource>(bgm, "clip", music, "loop", true));

        GameObject loader = Make.Obj("ローダー");
        // The first-run defaults are the tutorial, stage 1, one active character and 0 cheat
        // items.
        Make.Add<FirstLoader>(loader, "StageType", STAGE_TYPE.TUTORIAL, "StageNumber", 1,
            "ActiveCharacters", new List<string> { "hana" }, "CheatItemNumber", 0);
        Make.Add<AllCharacters>(loader);
        Make.Add<AllStage>(loader);
        Make.Add<SaveDataObject>(loader);
        Make.Add<ReadSaveData>(loader);
        Make.Add<ReadTempData>(loader, "Active_TempData", true);
        // One deleter is shared by the Start button and the start-over button in the resume
        // dialog.
        DeleteTempData deleter = Make.Add<DeleteTempData>(loader);

        GameObject title = Make.Obj("タイトル");
        Make.Text("タイトルロゴ", title.transform, "先生、来ないで！");
        Title titleScript = Make.Add<Title>(title);
        GameObject resumeDialog = Make.Obj("つづきダイアログ", title.transform);
        // The resume dialog is created before Start so it can be passed as ShowDialogPanel. The
        // scene given to Start is CharacterSelect.
        SceneMove_TempDataExist start = ScriptButton<SceneMove_TempDataExist>("スタート", title.transform, "スタート",
            s => s.Check_TempData_ShowDialog, "scenename", "CharacterSelect", "ShowDialogPanel", resumeDialog, "deleter", deleter);
        Make.Text("つづきメッセージ", resumeDialog.transform, "前回のつづきから遊びますか？");
        // Continue goes to Game through OnSceneMove_SetFromTemp. Start over clears temp data
        // through the shared deleter and goes to CharacterSelect.
        ScriptButton<SceneMove_SetFromTemp>("つづきから", resumeDialog.transform, "つづきから", s => s.OnSceneMove_SetFromTemp, "scenename", "Game");
        ScriptButton<SceneMove_DeleteTemp>("はじめから", resumeDialog.transform, "はじめから", s => s.Deleteing_OnSceneMove,
            "scenename", "CharacterSelect", "deleter", deleter);
        // The dialog is hidden only after its children are added.
        resumeDialog.SetActive(false);
        ShareButton share = ScriptButton<ShareButton>("シェア", title.transform, "シェア", s => s.Share_Static);

        GameObject code = Make.Obj("特典コード");
        // Privilege and GettingReward start empty. Their fields are filled by the Make.Set calls
        // below, once the dialog and reward panel exist.
        Privilege privilege = Make.Add<Privilege>(code);
        GettingReward rewards = Make.Add<GettingReward>(code);
        SEObject errorSE = Make.Add<SEObject>(code, "type", SystemSE.SE_TYPE.ERROR);
        GameObject codeDialog = Make.Obj("コード入力ダイアログ", code.transform);
        GameObject rewardPanel = Make.Obj("報酬パネル", code.transform);
        // Two DisplayInfo components share one object, each bound to its own panel, and both
        // panels start hidden.
        DisplayInfo codeInfo = Make.Add<DisplayInfo>(code, "displayObject", codeDialog, "defaultActivate", false);
        DisplayInfo rewardInfo = Make.Add<DisplayInfo>(code, "displayObject", rewardPanel, "defaultActivate", false);
        // A click plays the sound, then toggles the code dialog, then calls privilege.ResetText.
        Button codeButton = Make.SoundButton("コード入力", code.transform, "コード入力", codeInfo.OnTouched, privilege.ResetText);
        InputField input = Make.Obj("コード欄", codeDialog.transform).AddComponent<InputField>();
        Make.SoundButton("決定", codeDialog.transform, "決定", privilege.OnCheck);
        Text result = Make.Text("結果", codeDialog.transform);
        Make.SoundButton("閉じる", codeDialog.transform, "閉じる", codeInfo.OnTouched);
        Make.Text("報酬見出し", rewardPanel.transform, "報酬を獲得しました！");
        GameObject bannerList = Make.Obj("報酬一覧", rewardPanel.transform);
        Make.SoundButton("OK", rewardPanel.transform, "OK", rewardInfo.OnTouched);
        // Reward banners are created from this prefab and placed under bannerList.
        Make.Set(rewards, "Banner", RewardBannerPrefab(), "Parent", bannerList.transform);
        Make.Set(privilege, "input", input, "input_Result", result, "rewardGetter", rewards, "panel", rewardPanel,
            "errorSE", errorSE, "Button", codeButton.gameObject);

        GameObject howTo = Make.Obj("遊び方");
        Button howToButton = Make.SoundButton("遊び方ボタン", howTo.transform, "遊び方");
        GameObject howToDialog = Make.Obj("遊び方ダイアログ", howTo.transform);
        DisplayInfo_FirstPlay howToInfo = Make.Add<DisplayInfo_FirstPlay>(howTo, "displayObject", howToDialog, "defaultActivate", false);
        GameObject rules = Make.Obj("ルール", howToDialog.transform);
        Make.Text("ルール説明", rules.transform, "準備時間に壁や罠を置いて、先生に見つからないように隠れ場所まで逃げきろう。");
        GameObject items = Make.Obj("アイテム一覧", howToDialog.transform);
        Make.Add<AllItemDescription>(items, "prfb", ItemDescriptionPrefab(), "parent", items.transform);
        // The pages are rules, then items. Count 0 starts on the first page, and the page text
        // shows which page is open.
        SwapUI pages = Make.Add<SwapUI>(howToDialog, "shower", new List<GameObject> { rules, items }, "Count", 0,
            "text", Make.Text("ページ", howToDialog.transform));
        Make.SoundButton("前へ", howToDialog.transform, "前へ", pages.OnBack);
        Make.SoundButton("次へ", howToDialog.transform, "次へ", pages.OnForWard);
        Make.SoundButton("閉じる", howToDialog.transform, "閉じる", howToInfo.OnTouched);
        // Because listeners run in order, the pages are reset before the dialog is shown.
        howToButton.onClick.AddListener(pages.OnReset);
        howToButton.onClick.AddListener(howToInfo.OnTouched);

        DeleteSave delete = ScriptButton<DeleteSave>("セーブ削除", null, "セーブ削除", d => d.delete);
        // Title receives four buttons: start, share, how-to and delete save.
        Make.Set(titleScript, "button", new List<GameObject> { start.gameObject, share.gameObject, howToButton.gameObject, delete.gameObject });

        Make.Add<ShowBannar>(Make.Obj("バナー広告"));
    }

    static void CharacterSelect()
    {
        Make.Text("見出し", null, "キャラクター選択");

        GameObject count = Make.Obj("人数");
        CharacterListShower shower = Make.Add<CharacterListShower>(count);
        SEObject errorSE = Make.Add<SEObject>(count, "type", SystemSE.SE_TYPE.ERROR);
        // The two buttons pass 1 and 2 to OnButtonTouched.
        Button one = Make.SoundButton("ひとり", count.transform, "ひとり", () => shower.OnButtonTouched(1));
        Button two = Make.SoundButton("ふたり", count.transform, "ふたり", () => shower.OnButtonTouched(2));
        Text error = Make.Text("エラー", count.transform, "ふたりで遊ぶには、キャラクターを2人以上解放してください。");

        GameObject select = Make.Obj("キャラ選択");
        // Inside Scenes, the name CharacterSelect refers to this method, so global:: is needed to
        // reach the component type. StageSelect below works the same way.
        global::CharacterSelect selectScript = Make.Add<global::CharacterSelect>(select);
        Transform icons = Make.Obj("キャラ一覧", select.transform).transform;
        Sprite locked = new Sprite { name = "locked" };
        // The same locked sprite goes to MakeCharaIcon and to each icon prefab. ForceUnlock is
        // off.
        MakeCharaIcon maker = Make.Add<MakeCharaIcon>(select, "SCALE", ImageScale.ICON_SMALL, "ButtonPrefab", CharaIconPrefab(locked),
            "Parent", icons, "LockedImage", locked, "ForceUnlock", false);

        GameObject shown = Make.Obj("選択中のキャラ", null, "Controller");
        SelectedCharacterDisplay displayer = Make.Add<SelectedCharacterDisplay>(shown,
            "itemShowMode", CharacterDisplay.Item_showMode.DESCRIPTION, "imageScale", ImageScale.LARGE,
            "imageObj", Make.Image("キャラ画像", shown.transform), "textObj", Make.Text("キャラ名", shown.transform),
            "parentObj", Make.Obj("所持アイテム", shown.transform).transform, "itemPrefab", ItemDescriptionPrefab(),
            "ShowName", true, "ShowImage", true, "ShowItem", true);
        Make.Set(selectScript, "charaIconMaker", maker, "displayer", displayer);

        // Slot 0 sits at the root. Slot 1 sits under the second-slot object, which goes to
        // CharacterListShower as Character2 along with the two-player button.
        CharacterSlot(null, 0);
        GameObject second = Make.Obj("2人目");
        CharacterSlot(second.transform, 1);
        // Each player-count button is highlighted in (1, 0.8, 0.3) on its own Image, and the error
        // text and its sound go to the same component.
        Make.Set(shower, "Character2", second, "button2", two.gameObject, "buttonColor1", MenuHighlight(one.gameObject, one.GetComponent<Image>()),
            "buttonColor2", MenuHighlight(two.gameObject, two.GetComponent<Image>()), "ErrorText", error.gameObject, "ErrorSE", errorSE);

        SceneMove next = ScriptButton<SceneMove>("次へ", null, "次へ", s => s.OnSceneMove, "scenename", "StageSelect");
        // ButtonActiveByCharacterCount is given the Next button itself.
        Make.Add<ButtonActiveByCharacterCount>(next.gameObject, "button", next.GetComponent<Button>());
        ScriptButton<SceneMove>("戻る", null, "戻る", s => s.OnSceneMove, "scenename", "Title");
    }

    static void StageSelect()
    {
        Make.Text("見出し", null, "ステージ選択");

        GameObject tabs = Make.Obj("タブ");
        GameObject tutorial = Make.Obj("チュートリアル", tabs.transform);
        GameObject standard = Make.Obj("スタンダード", tabs.transform);
        GameObject advanced = Make.Obj("アドバンス", tabs.transform);
        // ShowIcon and MakeStageButton receive the same three tab parents, so stage buttons are
        // placed under the tab that ShowIcon switches.
        ShowIcon showIcon = Make.Add<ShowIcon>(tabs, "Parent_Tutorial", tutorial, "Parent_Standard", standard, "Parent_Advanced", advanced);
        StageTab(tabs.transform, "チュートリアル", STAGE_TYPE.TUTORIAL, showIcon);
        StageTab(tabs.transform, "スタンダード", STAGE_TYPE.STANDARD, showIcon);
        StageTab(tabs.transform, "アドバンス", STAGE_TYPE.ADVANCED, showIcon);

        GameObject select = Make.Obj("ステージ選択");
        MakeStageButton maker = Make.Add<MakeStageButton>(select, "Parent_Tutorial", tutorial, "Parent_Standard", standard,
            "Parent_Advanced", advanced, "ForceUnlock", false, "ButtonPrefab", StageButtonPrefab());
        Make.Add<global::StageSelect>(select, "buttonMaker", maker);

        ScriptButton<SceneMove>("戻る", null, "戻る", s => s.OnSceneMove, "scenename", "CharacterSelect");
    }

    // A slot: its button picks the slot and reloads the scene; its display shows the face of who is in it.
    static void CharacterSlot(Transform parent, int index)
    {
        // Index 0 gives the label 1人目, and index 1 gives 2人目.
        string slot = (index + 1) + "人目";
        // A slot button stores its index and reloads CharacterSelect.
        SceneMove_SetCharacterIndex move = ScriptButton<SceneMove_SetCharacterIndex>(slot, parent, slot, s => s.OnSceneMove_SetIndex,
            "scenename", "CharacterSelect", "index", index);
        // The slot's display shows only an ICON_SMALL image of the character at this index.
        Make.Add<SelectedCharacterDisplay>(move.gameObject, "index", index, "ShowImage", true, "imageScale", ImageScale.ICON_SMALL,
            "imageObj", Make.Image(slot + "のキャラ画像", move.transform));
    }

    static void StageTab(Transform parent, string label, STAGE_TYPE type, ShowIcon showIcon)
    {
        TabIconData tab = ScriptButton<TabIconData>(label + "タブ", parent, label, t => t.OnTouched, "type", type, "showIconFunc", showIcon);
        // Set after the fact: GetComponent finds the Button that SoundButton put on the same
        // object.
        Make.Set(tab, "button", tab.GetComponent<Button>());
    }

    static GameObject CharaIconPrefab(Sprite locked)
    {
        GameObject p = Host.Prefab("キャラアイコン");
        p.AddComponent<RectTransform>();
        Image image = p.AddComponent<Image>();
        Button button = p.AddComponent<Button>();
        CharaIcon icon = p.AddComponent<CharaIcon>();
        // CharaSelector and UnlockButton are made before the icon's fields are set, because
        // CharaIcon refers to the unlocker and to a highlight on its own Image.
        CharaSelector selector = Make.Add<CharaSelector>(p, "icon", icon, "button", button);
        UnlockButton unlocker = Make.Add<UnlockButton>(p, "button", button);
        Make.Set(icon, "colorChange", MenuHighlight(p, image), "unlocker", unlocker, "image", image, "LockedImage", locked);
        button.onClick.AddListener(selector.OnTouched);
        return p;
    }

    static GameObject StageButtonPrefab()
    {
        GameObject p = Host.Prefab("ステージボタン");
        p.AddComponent<RectTransform>();
        p.AddComponent<Image>();
        Button button = p.AddComponent<Button>();
        Text number = Make.Text("番号", p.transform);
        Text cleared = Make.Text("クリア数", p.transform);
        // A click moves to StageInfo through OnSceneMove_SetFromIcon, and StageIcon writes the
        // stage number into the child text.
        SceneMove_SetStage move = Make.Add<SceneMove_SetStage>(p, "scenename", "StageInfo");
        StageIcon icon = Make.Add<StageIcon>(p, "Child_NumberText", number);
        Make.Set(icon, "unlocker", Make.Add<UnlockButton>(p, "button", button));
        Make.Add<ChangeText_ClearedCount>(p, "How_Cleared_Text", cleared);
        button.onClick.AddListener(move.OnSceneMove_SetFromIcon);
        return p;
    }

    static GameObject ItemDescriptionPrefab()
    {
        GameObject p = Host.Prefab("アイテム説明");
        p.AddComponent<RectTransform>();
        // The ItemObject on the same prefab is what ItemDescription reads its name, image and text
        // from.
        ItemObject item = p.AddComponent<ItemObject>();
        Make.Add<ItemDescription>(p, "item", item, "image", Make.Image("アイテム画像", p.transform),
            "nameText", Make.Text("アイテム名", p.transform), "descriptionText", Make.Text("アイテム説明文", p.transform),
            "ShowName", true, "ShowDescription", true, "ShowImage", true);
        return p;
    }

    static GameObject RewardBannerPrefab()
    {
        GameObject p = Host.Prefab("報酬バナー");
        // The banner has the same structure as the one the Game scene builds for its results.
        Make.Add<RewardBanner>(p, "itemImage", Make.Image("報酬画像", p.transform),
            "nameText", Make.Text("報酬名", p.transform), "DescriptionText", Make.Text("報酬説明", p.transform));
        return p;
    }

    // A button carrying the script it calls.
    static T ScriptButton<T>(string name, Transform parent, string label, Func<T, UnityAction> onClick, params object[] fields) where T : Component
    {
        // Building the button through SoundButton puts the click sound's listener first. The
        // script is added with its fields, and only then is its method chosen by onClick and added
        // as a listener.
        Button b = Make.SoundButton(name, parent, label);
        T script = Make.Add<T>(b.gameObject, fields);
        b.onClick.AddListener(onClick(script));
        return script;
    }

    static ChangeColor_Image MenuHighlight(GameObject o, Image image)
    {
        // Fades between white and (1, 0.8, 0.3) on the given Image.
        return Make.Add<ChangeColor_Image>(o, "image", image, "defaultColor", new Color(1, 1, 1), "highlightColor", new Color(1, 0.8f, 0.3f));
    }

    static AudioClip MenuClip(string name)
    {
        // The clip carries only a name.
        return new AudioClip { name = name };
    }
}
