/*
 * Records which target holds the player character in a static PlayerPosition, marks the matching
 * TargetData, and after the first location moves a "you are here" marker there. TargetData pairs a
 * position with that flag; TargetObject gives each target a default TargetData when none is
 * assigned.
 */
using UnityEngine;


public class TargetController : MonoBehaviour {

    [SerializeField] MainGameData MGD;
    [SerializeField] GameSE_Item gameSE;
    [SerializeField] GameObject youHere;
    // プレイヤーの座標
    internal static Vector3 PlayerPosition;


    // Use this for initialization
    void Start () {
        youHere.SetActive(false);
    }

    // プレイヤーキャラクターの座標を設定
    internal void Set_PlayerPosition(TargetData data, bool isNew) {
        if (null == data)   // 座標データが見つからない場合
            return;

        // A first placement, or one while PlayerPosition holds NULL_VECTOR, only marks the target;
        // later ones first clear the old target found through the map.
        if (isNew || Const.NULL_VECTOR == PlayerPosition) { // 初めてゲットする場合
            data.isPlayerInside = true;
            PlayerPosition = data.TargetPosition;
        } else {
            
            if(null != MGD.MAP.Target_IndexOf(PlayerPosition)) {  // 残っている座標のデータを書き換える
                MGD.MAP.Target_IndexOf(PlayerPosition).isPlayerInside = false;
            }

            data.isPlayerInside = true;
            PlayerPosition = data.TargetPosition;
            // PlayerPosition must already be updated here, because the marker reads it when Set
            // runs.
            youHere.SetActive(true);
            youHere.GetComponent<youAreHere>().Set();
        }


        // Both paths set playerLocated, which MapColor uses to stop the target gradient.
        GameSystemController.playerLocated = true;
        gameSE.Play(GameSE_Item.SE_TYPE.LOCATED);
    }
}

public class TargetData {
    internal Vector3 TargetPosition;
    // 場所を取ったかどうか
    internal bool isPlayerInside;

    // コンストラクタ
    public TargetData() {
        this.TargetPosition = Const.NULL_VECTOR;
        this.isPlayerInside = false;
    }

    // コンストラクタ
    public TargetData(Vector3 pos, bool isplayer) {
        this.TargetPosition = pos;
        this.isPlayerInside = isplayer;
    }
}

public class TargetObject : MonoBehaviour {

    public TargetData targetData;
	// Use this for initialization
	void Start () {
        if (null == targetData) 
            targetData = new TargetData();
    }
}
