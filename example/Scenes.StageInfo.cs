// The StageInfo scene: the chosen stage's name, times, teachers and map (watch mode), what was cleared,
// the timers held, and the start, next stage and back buttons.
using MAP;
using STAGE;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void StageInfo()
    {
        Camera cam = MapPrefabs.Camera();
        MapPrefabs.Colors(false);

        GameObject info = Make.Obj("ステージ情報");
        GameObject enemies = Make.Obj("登場する先生", info.transform);
        GameObject enemyImage = Host.Prefab("先生の画像");
        enemyImage.AddComponent<RectTransform>();
        enemyImage.AddComponent<Image>();
        Make.Add<Load_SelectedStage>(info,
            "stageText", Make.Text("ステージ名", info.transform),
            "text_prepare", Make.Text("準備時間", info.transform),
            "text_action", Make.Text("行動時間", info.transform),
            "Text_IncreaseTime", Make.Text("時間延長", info.transform, "2人なので時間が1.5倍!").gameObject,
            "enemyImgPrefab", enemyImage, "enemyImgParent", enemies.transform);

        GameObject map = Make.Obj("マップ");
        Make.Add<MapLoadForWatch>(map, "mapMake", MapPrefabs.MapMaker(map, MapMake.MAKE_MODE.WATCH, cam),
            "textChanger", Make.Add<ChangeText_ClearedCount>(map, "How_Cleared_Text", Make.Text("クリアした隠れ場所", map.transform)));

        GameObject cleared = Make.Obj("クリアしたキャラ");
        GameObject icon = Host.Prefab("キャラアイコン");
        icon.AddComponent<RectTransform>();
        icon.AddComponent<Image>();
        icon.AddComponent<Button>();
        Make.Add<DisplayClearedCharacters>(cleared, "SCALE", ImageScale.ICON_SMALL, "ButtonPrefab", icon, "Parent", cleared.transform);

        GameObject timer = Make.Obj("タイマー");
        Make.Add<CheatItemCount>(timer, "displayer", Make.Text("タイマー所持数", timer.transform), "type", CHEAT_TYPE.TIMER);

        DeleteTempData deleter = Make.Add<DeleteTempData>(Make.Obj("一時データ削除"));
        Button start = Make.SoundButton("スタート", null, "スタート");
        start.onClick.AddListener(Make.Add<SceneMove_DeleteTemp>(start.gameObject, "scenename", "Game", "deleter", deleter).Deleteing_OnSceneMove);
        Button next = Make.SoundButton("次のステージ", null, "次のステージ");
        SceneMove_SetStage setStage = Make.Add<SceneMove_SetStage>(next.gameObject, "scenename", "StageInfo");
        next.onClick.AddListener(() => setStage.OnSceneMove_SetIncliment(1));
        Button back = Make.SoundButton("もどる", null, "もどる");
        back.onClick.AddListener(Make.Add<SceneMove>(back.gameObject, "scenename", "StageSelect").OnSceneMove);
    }
}
