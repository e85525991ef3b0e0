/*
 * Holds the in-progress game snapshot in the static TempData.Data, which ReadTempData,
 * WriteTempData and this component share. Set copies live state from SelectedData, the game
 * controller, the cheat item, the map data and the player position into it, then marks it valid.
 * TempDataBody is the snapshot itself; its constructor calls Initialize so every field starts
 * empty or at a default.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

using UnityEngine;

[System.Serializable]
public class TempData : MonoBehaviour
{
    /// <summary>
    /// 一時的なステージデータ
    /// </summary>
    public static TempDataBody Data = new TempDataBody();

    [SerializeField]
    GameSystemController GSC;
    [SerializeField]
    CheatItemObject Cheat_Item;
    [SerializeField]
    MainGameData MGD;

    /// <summary>
    /// 受動的アクションで、ゲームオブジェクトのトランスフォームなどを登録する
    /// </summary>
    public IEnumerator Set()
    {
        // Only fills in the fields; WriteTempData writes them to disk after starting this.
        Data.Stage = SelectedData.Stage;
        Data.time_preparetion = GSC.preparetionTime;
        Data.time_action = GSC.actionTime;
        Data.now_phase = GameSystemController.phase;
        Data.character_list = SelectedData.Characters;
        Data.cheatItem = Cheat_Item.item;
        Data.enemy_object_list = MGD.MAP.EnemyDataList;
        Data.character_location = TargetController.PlayerPosition;

        Data.ValidData = true;

        yield break;
    }
}

/// <summary>
/// 動的に内容を修正可能な一時ステージデータファイル
/// </summary>
[System.Serializable]
public class TempDataBody
{
    /// <summary>
    /// ステージの番号、基本値
    /// </summary>
    private StageData stage;
    /// <summary>
    /// 準備時間
    /// </summary>
    private float Time_Preparetion;
    /// <summary>
    /// 行動時間
    /// </summary>
    private float Time_Action;
    /// <summary>
    /// 今のフェーズ
    /// </summary>
    private Phase NowPhase;
    /// <summary>
    /// チートの反映ステータス
    /// </summary>
    private CheatItem cheat_Item;

    /// <summary>
    /// キャラクターのリスト
    /// </summary>
    private List<CHARACTER.CharacterData> Characters;
    /// <summary>
    /// 敵オブジェクト
    /// </summary>
    private List<EnemyData> EnemyDataList;

    /// <summary>
    /// 実際のトランスフォーム
    /// </summary>
    private Vector3 PlayerLocation;

    /// <summary>
    /// 有効なデータか
    /// </summary>
    private bool IsValid;

    public TempDataBody()
    {
        Initialize();
    }

    public void Initialize()
    {
        stage = new StageData();
        time_preparetion = 0;
        time_action = 0;
        now_phase = Phase.NONE;
        character_list = new List<CHARACTER.CharacterData>();
        EnemyDataList = new List<EnemyData>();
        // Built from a Vector2 of Const.NULL_VECTOR's x and z truncated to int. The stored Vector3
        // therefore holds that z in its y component and 0 in its z component.
        character_location = new Vector2((int)Const.NULL_VECTOR.x, (int)Const.NULL_VECTOR.z);
        // A fresh body counts as valid; ReadTempData clears this flag when the file is short or
        // malformed.
        ValidData = true;

        // Assigns the NONE cheat class, which relies on a conversion from CheatClass to CheatItem.
        cheatItem = CheatClass.NONE;
    }

    #region プロパティ
    /// <summary>
    /// Setters store only when the value differs; for StageData and the lists, != compares
    /// references.
    /// </summary>
    public StageData Stage { get { return this.stage; } set { if (value != this.stage) { this.stage = value; } } }
    public float time_preparetion { get { return this.Time_Preparetion; } set { if (value != this.Time_Preparetion) { this.Time_Preparetion = value; } } }
    public float time_action { get { return this.Time_Action; } set { if (value != this.Time_Action) { this.Time_Action = value; } } }
    public Phase now_phase { get { return this.NowPhase; } set { if (value != this.NowPhase) { this.NowPhase = value; } } }
    public List<CHARACTER.CharacterData> character_list { get { return this.Characters; } set { if (value != this.Characters) { this.Characters = value; } } }
    /// <summary>
    /// プレイヤー位置
    /// </summary>
    public Vector3 character_location { get { return this.PlayerLocation; } set { if (value != this.PlayerLocation) { this.PlayerLocation = value; } } }
    public bool ValidData { get { return this.IsValid; } set { if (value != this.IsValid) { this.IsValid = value; } } }
    public CheatItem cheatItem { get { return this.cheat_Item; } set { if (value != this.cheat_Item) { this.cheat_Item = value; } } }
    /// <summary>
    /// 敵オブジェクト
    /// </summary>
    public List<EnemyData> enemy_object_list { get { return this.EnemyDataList; } set { if (value != this.EnemyDataList) { this.EnemyDataList = value; } } }

    #endregion


    /// <summary>
    /// Debug text for the whole snapshot. It iterates both lists, which Initialize sets to empty
    /// lists rather than null.
    /// </summary>
    public override string ToString()
    {
        StringBuilder builder = new StringBuilder();
        builder.Append("ステージ : "); builder.Append(Stage.StageName);
        builder.Append("\n 時間 : "); builder.Append(time_preparetion); builder.Append(" : "); builder.Append(time_action);
        builder.Append("\n フェーズ: "); builder.Append(now_phase);
        builder.Append("\n チート; "); builder.Append(cheat_Item.type); builder.Append(" : "); builder.Append(cheat_Item.isUsed); builder.Append(" : "); builder.Append(cheat_Item.time);
        builder.Append("\n 現在地; "); builder.Append(character_location);
        builder.Append("\n キャラクター; ");
        foreach (CHARACTER.CharacterData data in character_list)
        {
            builder.Append(data.ToString());
            builder.Append("\n");
        }
        builder.Append("\n 敵; ");
        foreach (EnemyData data in enemy_object_list)
        {
            builder.Append(data.ToString());
            builder.Append("\n");
        }

        return builder.ToString();
    }
}
