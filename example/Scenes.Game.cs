// The Game scene: the chosen stage's map, the preparation (hide, items, skip), pause, the TIMER cheat,
// the teachers, and the result with rewards, ads, the review dialog and sharing.
using MAP;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    static void Game()
    {
        // The camera comes first because MapPrefabs.MapMaker needs it for MapMake's mainCamera
        // field.
        Camera cam = MapPrefabs.Camera();

        GameObject se = Make.Obj("ゲーム効果音", null, "GameSE");
        // Each sound is a clip that carries only its name. The AudioSource playing them is created
        // in the same call on the same object.
        GameSE_Item gameSE = Make.Add<GameSE_Item>(se, "LOCATED", GameClip("located"), "SET_ITEM", GameClip("set_item"),
            "SET_WALL", GameClip("set_wall"), "DESTROYED", GameClip("destroyed"), "RECOVERED", GameClip("recovered"),
            "TICK", GameClip("tick"), "BEGIN", GameClip("begin"), "CHEAT", GameClip("cheat"), "source", Make.Add<AudioSource>(se));

        // true sets dependenceOnGame. The resulting MapColor is later given to the guide mark's
        // MapColor_UI.
        MapColor mapColor = MapPrefabs.Colors(true);

        // The TIMER cheat: its button, the count left, the freeze panel and the countdown.
        GameObject cheat = Make.Obj("タイマー", null, "CHEAT");
        // The button's listeners are added only once CheatItemObject exists: the CHEAT sound
        // first, then cheatItem.OnTouched.
        Button cheatButton = Make.Button("タイマーボタン", cheat.transform, "タイマーを使う");
        Text cheatCount = Make.Text("タイマー残り個数", cheat.transform);
        GameObject cheatPanel = Make.Obj("先生停止パネル", cheat.transform);
        // The freeze panel fades between two translucent blues (alpha 0.2 and 0.5) over 0.5, and
        // it starts hidden.
        ChangeColor_Gradation panelColor = Make.Add<ChangeColor_Gradation>(cheatPanel, "image", cheatPanel.AddComponent<Image>(),
            "defaultColor", new Color(0.5f, 0.5f, 1, 0.2f), "highlightColor", new Color(0.5f, 0.5f, 1, 0.5f), "isActiveGradation", true, "duration", 0.5f);
        Make.Text("停止中", cheatPanel.transform, "先生が止まっている!");
        cheatPanel.SetActive(false);
        // The countdown display (gauge and seconds text) starts hidden as well.
        GameObject cheatDisplay = Make.Obj("タイマー表示", cheat.transform);
        Slider slider = Make.Obj("タイマーのゲージ", cheatDisplay.transform).AddComponent<Slider>();
        TimerSlide slide = Make.Add<TimerSlide>(slider.gameObject, "slideobj", slider);
        Text cheatTime = Make.Text("タイマーの秒数", cheatDisplay.transform);
        ChangeColor_Text cheatTimeColor = TimerColor(cheatTime);
        cheatDisplay.SetActive(false);
        GameObject tickObject = Make.Obj("タイマーの音", cheat.transform);
        // The tick source loops, and CheatItemObject receives it through the CheatTick component.
        CheatTick tick = Make.Add<CheatTick>(tickObject, "source", GameAudio(tickObject, "cheat_tick", true));
        // CheatItemObject collects every piece built above, so it must be added after all of them.
        CheatItemObject cheatItem = Make.Add<CheatItemObject>(cheat, "NumberText", cheatCount, "gradationPanel", panelColor,
            "slider", slide, "button", cheatButton, "panel", cheatPanel, "SE", tick, "Displayer", cheatDisplay);
        // The seconds text uses a highlight time of 3 and turns red through TimerColor.
        Make.Add<TimerDisplay_CheatTimer>(cheatTime.gameObject, "ColorChanger", cheatTimeColor, "DisplayText", cheatTime,
            "cheatObj", cheatItem, "highlightTime", 3f);
        // Listeners run in the order they were added, so the sound plays before
        // cheatItem.OnTouched.
        cheatButton.onClick.AddListener(Make.Add<SEObject_Game>(cheatButton.gameObject, "type", GameSE_Item.SE_TYPE.CHEAT).play);
        cheatButton.onClick.AddListener(cheatItem.OnTouched);

        ItemSelectController selector = Make.Add<ItemSelectController>(Make.Obj("アイテム選択", null, "ItemController"));

        // The game's controllers; GameLoad last. Fields pointing at later objects are set further down.
        GameObject gc = Make.Obj("ゲームコントローラー", null, "GameController");
        // This one MainGameData is shared by the controllers below, through fields named MGD or
        // GameData.
        MainGameData data = Make.Add<MainGameData>(gc);
        // Of the five sources on gc, break, trap_slow and trap_damage loop, while search and
        // trap_stop play once.
        EnemyController enemyController = Make.Add<EnemyController>(gc, "MGD", data,
            "source_BREAK", GameAudio(gc, "break", true), "source_TRAP_SLOW", GameAudio(gc, "trap_slow", true),
            "source_TRAP_DAMAGE", GameAudio(gc, "trap_damage", true), "source_SEARCH", GameAudio(gc, "search", false),
            "source_TRAP_STOP", GameAudio(gc, "trap_stop", false));
        // Added without fields because they point at objects made later. Make.Set fills them near
        // the end.
        GameSystemController system = Make.Add<GameSystemController>(gc);
        TargetController targets = Make.Add<TargetController>(gc, "MGD", data, "gameSE", gameSE);
        // Takes the trap prefab as itemPrefab, plus one named material for each trap and wall
        // state.
        ItemController items = Make.Add<ItemController>(gc, "SE", gameSE, "MGD", data, "itemPrefab", MapPrefabs.Trap(),
            "material_Trap_stop", GameMaterial("罠_停止"), "material_Trap_damage", GameMaterial("罠_ダメージ"), "material_Trap_slow", GameMaterial("罠_減速"),
            "material_Wall_default", GameMaterial("壁_なし"), "material_Wall_normal", GameMaterial("壁_通常"),
            "material_Wall_strong", GameMaterial("壁_丈夫"), "material_Wall_damage", GameMaterial("壁_ダメージ"));
        Make.Add<OnTouchedAction>(gc, "IC", items, "TC", targets, "ISC", selector, "GameData", data);
        Pause pause = Make.Add<Pause>(gc);
        // This one deleter serves GameSystemController and every retry button that ResultButtons
        // makes.
        DeleteTempData deleter = Make.Add<DeleteTempData>(gc);
        TempData temp = Make.Add<TempData>(gc, "GSC", system, "Cheat_Item", cheatItem, "MGD", data);
        // WriteTempData is enabled and saves TempData with an interval of 1.
        Make.Add<WriteTempData>(gc, "tempData", temp, "Active_TempData", true, "AutoSaveInterval", 1);
        MapMake mapMake = MapPrefabs.MapMaker(gc, MapMake.MAKE_MODE.GAME, cam);
        EnemyLoad enemyLoad = Make.Add<EnemyLoad>(gc, "GameData", data, "EC", enemyController, "enemy", MapPrefabs.Enemy());
        // GameLoad is added last so that every controller it names already exists. Its maskcolor
        // is set at the end, after the mask is built.
        GameLoad load = Make.Add<GameLoad>(gc, "GameData", data, "enemyloader", enemyLoad, "mapMaker", mapMake,
            "gameSystem_Controller", system, "enemy_Controller", enemyController, "target_StatusManager", targets,
            "item_Manager", items, "cheatItem", cheatItem);

        GameObject timer = Make.Obj("時間");
        Make.Add<TimerDescription>(Make.Text("時間の説明", timer.transform).gameObject, "GSC", system);
        Text time = Make.Text("残り時間", timer.transform);
        // Both the preparation and the action highlight times are 5. The text turns red through
        // TimerColor, and GameSE is passed for its sounds.
        Make.Add<TimerDisplay_GameTime>(time.gameObject, "ColorChanger", TimerColor(time), "DisplayText", time, "GSC", system,
            "highlightTime_prepare", 5, "highlightTime_action", 5, "GameSE", gameSE);

        GameObject guide = Make.Obj("ガイド");
        Image mark = Make.Image("ガイドの印", guide.transform);
        // Holds one sprite per kind of map point, each carrying only a name, and colours the mark
        // from the shared MapColor.
        MapColor_UI markColor = Make.Add<MapColor_UI>(mark.gameObject, "mapColor", mapColor, "image", mark,
            "TARGET", new Sprite { name = "隠れ場所" }, "BED", new Sprite { name = "ベッド" },
            "WALL", new Sprite { name = "設置壁" }, "DOWN", new Sprite { name = "罠" });
        Make.Add<GuideText>(guide, "showText", Make.Text("ガイド文", guide.transform), "color", markColor);
        // Adds one TouchAnnounce for each value of announceMode, with the value's name appended to
        // the object's name.
        foreach (TouchAnnounce.announceMode mode in System.Enum.GetValues(typeof(TouchAnnounce.announceMode)))
            Make.Add<TouchAnnounce>(Make.Image("タッチ案内_" + mode, guide.transform).gameObject, "mode", mode);

        Button skip = Make.SoundButton("スキップ", null, "準備をおわる");
        // On click, SoundButton's sound plays first, then ForceChangePhase.OnTouched runs;
        // ForceChangePhase also gets the button's own object as obj.
        skip.onClick.AddListener(Make.Add<ForceChangePhase>(skip.gameObject, "GSC", system, "obj", skip.gameObject).OnTouched);

        GameObject pauseDialog = Make.Obj("ポーズ画面");
        Make.Text("ポーズ中", pauseDialog.transform, "ポーズ中 (もう一度ポーズで再開)");
        // Clicks run in this order: sound, PauseToggle, then DisplayInfo_OnGame for pauseDialog.
        // The dialog starts hidden and is passed Phase.END as NotActivePhase.
        Button pauseButton = Make.SoundButton("ポーズ", null, "ポーズ", pause.PauseToggle);
        pauseButton.onClick.AddListener(Make.Add<DisplayInfo_OnGame>(pauseButton.gameObject, "displayObject", pauseDialog,
            "defaultActivate", false, "NotActivePhase", Phase.END).OnTouchedOnGame);

        Text here = Make.Text("現在地", null, "ここに隠れている");
        // The marker sits 0.5 above its position. TargetController receives it as youHere in the
        // Make.Set calls at the end.
        Make.Add<youAreHere>(here.gameObject, "Offset", new Vector3(0, 0.5f, 0));
        // GameSystemController receives this text as StartActionPhaseNotice.
        GameObject notice = Make.Text("開始のお知らせ", null, "アクション開始!").gameObject;

        GameObject activeItem = Make.Obj("選択中のアイテム");
        Make.Add<ShowActiveItem>(activeItem, "nameText", Make.Text("アイテム名", activeItem.transform),
            "image", Make.Image("アイテム画像", activeItem.transform), "descriptionText", Make.Text("アイテム説明", activeItem.transform));

        // The item bars of the two characters; each item is a button (tag UI_ITEM).
        GameObject itemButton = Host.Prefab("アイテム");
        // This template goes to both bars as itemPrefab; its tag UI_ITEM marks the item buttons.
        itemButton.tag = "UI_ITEM";
        Image itemPanel = Make.Image("アイテムパネル", itemButton.transform);
        itemButton.AddComponent<RectTransform>();
        Image itemBack = itemButton.AddComponent<Image>();
        Button itemTap = itemButton.AddComponent<Button>();
        // Two colour changers share this object: one for the background, which has a third focus
        // colour, and one for the child panel image.
        ItemButton itemScript = Make.Add<ItemButton>(itemButton,
            "BackgroundChanger", Make.Add<ChangeColor_OnFocus>(itemButton, "image", itemBack, "defaultColor", new Color(0.5f, 0.5f, 0.5f),
                "highlightColor", new Color(1, 1, 1), "focusColor", new Color(1, 0.8f, 0.3f)),
            "imageColorChanger", Make.Add<ChangeColor_Image>(itemButton, "image", itemPanel, "defaultColor", new Color(0.3f, 0.3f, 0.3f),
                "highlightColor", new Color(1, 1, 1)));
        itemTap.onClick.AddListener(itemScript.OnTouched);
        // Two bars, index 0 and 1 (named with 1 and 2), each showing the character at that index
        // with its items shown as buttons and focus highlighting on.
        for (int i = 0; i < 2; i++)
        {
            GameObject bar = Make.Obj("アイテムバー" + (i + 1));
            Make.Add<SelectedCharacterDisplay>(bar, "index", i, "itemShowMode", CharacterDisplay.Item_showMode.BUTTON,
                "imageScale", ImageScale.ICON_SMALL, "imageObj", Make.Image("キャラ画像", bar.transform),
                "textObj", Make.Text("キャラ" + (i + 1), bar.transform), "parentObj", Make.Obj("アイテム一覧", bar.transform).transform,
                "itemPrefab", itemButton, "ShowName", true, "ShowImage", true, "ShowItem", true, "FocusHighlighting", true);
        }

        // The result: success with rewards, failure with the reward video.
        GameObject banner = Host.Prefab("報酬バナー");
        Make.Add<RewardBanner>(banner, "nameText", Make.Text("報酬名", banner.transform),
            "DescriptionText", Make.Text("報酬説明", banner.transform), "itemImage", Make.Image("報酬画像", banner.transform));
        GameObject result = Make.Obj("結果");
        GameObject success = Make.Obj("成功", result.transform);
        Make.Text("成功メッセージ", success.transform, "クリア! 先生に見つからなかった!");
        // On success, reward banners are laid out under the child object named here.
        GettingReward reward = Make.Add<GettingReward>(success, "Banner", banner, "Parent", Make.Obj("獲得した報酬", success.transform).transform);
        Button next = Make.SoundButton("次のステージ", success.transform, "次のステージ");
        SceneMove_SetStage nextStage = Make.Add<SceneMove_SetStage>(next.gameObject, "scenename", "StageInfo");
        // The lambda passes an increment of 1, so stage n leads on to stage n + 1 through the
        // StageInfo scene.
        next.onClick.AddListener(() => nextStage.OnSceneMove_SetIncliment(1));
        // ResultButtons is a local function declared further down. It reads deleter, which is
        // already set by this point, so both panels share the same one.
        ResultButtons(success.transform);
        GameObject failure = Make.Obj("失敗", result.transform);
        Make.Text("失敗メッセージ", failure.transform, "ゲームオーバー");
        Button rewardButton = Make.SoundButton("動画でタイマー", failure.transform, "動画を見てタイマーをもらう");
        GameObject overReward = Make.Obj("もらったタイマー", failure.transform);
        GettingReward_OnGameOver rewardOnOver = Make.Add<GettingReward_OnGameOver>(failure, "Banner", banner,
            "Parent_ForCheat", Make.Obj("タイマー一覧", overReward.transform).transform, "panel", overReward);
        // The failure panel starts hidden. Shown is added afterwards, so its OnEnable first runs
        // when the result activates this panel and calls ADButtonManager.ShowButton.
        failure.SetActive(false);
        Make.Add<Shown>(failure).shown.AddListener(Make.Add<ADButtonManager>(failure, "button", rewardButton.gameObject).ShowButton);
        ResultButtons(failure.transform);
        // ShowGameResult gets the whole result dialog and both outcome panels.
        ShowGameResult showResult = Make.Add<ShowGameResult>(Make.Obj("結果表示"), "DialogObject", result, "Failure", failure, "Success", success);

        // needForClear is 3. ShowADS gets the reward video button and both reward handlers, so it
        // can grant rewards for clears and for game overs.
        ShowADS ads = Make.Add<ShowADS>(Make.Obj("広告"), "needForClear", 3, "rewordsbutton", rewardButton.gameObject,
            "reward", reward, "reward_GameOver", rewardOnOver, "MGD", data);
        // Added after SoundButton's own sound listener, so the click sound plays before
        // ShowOnGame.
        rewardButton.onClick.AddListener(ads.ShowOnGame);

        GameObject reviewDialog = Make.Obj("レビューのお願い");
        // needForReview is 3. The dialog is created first so it can be passed as ReviewDialog; its
        // three buttons follow.
        ToReview review = Make.Add<ToReview>(Make.Obj("レビュー"), "needForReview", 3, "ReviewDialog", reviewDialog);
        Make.Text("レビュー文", reviewDialog.transform, "よかったら評価してね!");
        Make.SoundButton("評価する", reviewDialog.transform, "評価する", review.OpenURL);
        Make.SoundButton("あとで", reviewDialog.transform, "あとで", review.OnLater);
        Make.SoundButton("評価しない", reviewDialog.transform, "今後表示しない", review.OnDenied);

        // The ad components are added without any serialized fields.
        Make.Obj("AdfurikunMovieRewardUtility").AddComponent<AdfurikunMovieRewardUtility>();
        Make.Add<RewardVideoManager>(Make.Obj("リワード広告"));
        Make.Obj("AdfurikunMovieInterstitialUtility").AddComponent<AdfurikunMovieInterstitialUtility>();
        Make.Add<InterstitialManager>(Make.Obj("インタースティシャル広告"));
        Make.Add<ShowBannar>(Make.Obj("バナー広告"));

        Make.SoundButton("強制配置", null, "ForceSet", system.ForceSet);

        GameObject mask = Make.Obj("ロード画面");
        // The load mask fades from opaque black to fully transparent over 0.5. GameLoad receives
        // it as maskcolor.
        ChangeColor_Image maskColor = Make.Add<ChangeColor_Image>(mask, "image", mask.AddComponent<Image>(),
            "defaultColor", new Color(0, 0, 0), "highlightColor", new Color(0, 0, 0, 0), "isActiveGradation", true, "duration", 0.5f);

        // These fields point at objects created after their components were added, so this has to
        // run once all of those objects exist.
        Make.Set(system, "gameSE", gameSE, "SRD", showResult, "Cheat", cheatItem, "itemSelector", selector, "deleter", deleter,
            "itemController", items, "showADS", ads, "toReview", review, "StartActionPhaseNotice", notice);
        Make.Set(targets, "youHere", here.gameObject);
        Make.Set(load, "maskcolor", maskColor);

        // Retry, stage select and share, under either result.
        void ResultButtons(Transform panel)
        {
            Button retry = Make.SoundButton("もう一度", panel, "もう一度");
            retry.onClick.AddListener(Make.Add<SceneMove_DeleteTemp>(retry.gameObject, "scenename", "Game", "deleter", deleter).Deleteing_OnSceneMove);
            Button select = Make.SoundButton("ステージ選択", panel, "ステージ選択");
            select.onClick.AddListener(Make.Add<SceneMove>(select.gameObject, "scenename", "StageSelect").OnSceneMove);
            Button share = Make.SoundButton("シェア", panel, "結果をシェア");
            share.onClick.AddListener(Make.Add<ShareButton>(share.gameObject).Share_Result);
        }
    }

    // A timer text that turns red near the end.
    static ChangeColor_Text TimerColor(Text text)
    {
        // Fades the text between white and red (1, 0.2, 0.2) with a duration of 0.5.
        return Make.Add<ChangeColor_Text>(text.gameObject, "text", text, "defaultColor", new Color(1, 1, 1),
            "highlightColor", new Color(1, 0.2f, 0.2f), "duration", 0.5f);
    }

    static AudioSource GameAudio(GameObject o, string clip, bool loop)
    {
        // The clip carries only its name. The loop flag decides whether the source repeats.
        return Make.Add<AudioSource>(o, "clip", GameClip(clip), "loop", loop);
    }

    static AudioClip GameClip(string name) => new AudioClip { name = name };

    static Material GameMaterial(string name) => new Material { name = name };
}

// Stands in for the failure panel's show animation, whose event calls ADButtonManager.ShowButton as the
// panel appears.
public class Shown : MonoBehaviour
{
    /// <summary>
    /// Created up front so that Invoke works even before any listener is added.
    /// </summary>
    public UnityEvent shown = new UnityEvent();

    /// <summary>
    /// OnEnable runs every time the object becomes active, so the event fires each time the panel
    /// is shown, not only the first time.
    /// </summary>
    void OnEnable()
    {
        shown.Invoke();
    }
}
