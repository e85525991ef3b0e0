/*
 * Holds one item's stats, count and placement state. One instance can be referenced at once by a
 * button, a placed scene object and the controllers, so a change to isAlreadyUsed or Position is
 * seen everywhere it is held. The category (spices) is derived from the type's numeric value
 * rather than stored.
 */
using UnityEngine;
using System.Text;

// アイテムの情報を格納するクラス
public class ItemData{

    internal ITEM_TYPE type;    // アイテムの種類
    internal int hp;    // 耐久力
    internal float damage;  // アイテムが与えるダメージ量 or 敵移動速度倍率
    internal float speed;   // プレイヤーの移動速度倍率
    internal bool isAlreadyUsed;  // 配置済みか否か
    internal int number;    // 所持数
    internal bool selected;
    internal string FileName;
    internal string name;
    internal Vector3 Position;  // アイテムの座標 - None : (-1,-1,-1)

    // コンストラクタ
    public ItemData() {
        this.type = ITEM_TYPE.NONE;
        this.hp = 100;
        this.damage = 0.0f;
        this.speed = 1.0f;
        this.isAlreadyUsed = false;
        this.number = 0;
        this.selected = false;
        this.Position = Const.NULL_VECTOR;
        this.FileName = string.Empty;
    }

    // コンストラクタ
    public ItemData(ITEM_TYPE IT, int HP, float DAM, float SP, bool USED, string itemName, string filename) {
        this.type = IT;
        this.hp = HP;
        this.damage = DAM;
        this.speed = SP;
        this.isAlreadyUsed = USED;
        this.number = 0;
        this.name = itemName;
        this.selected = false;
        this.Position = Const.NULL_VECTOR;
        this.FileName = filename;
    }

    // コンストラクタ
    public ItemData(ItemData ITD, int Itemnumber){
        this.type = ITD.type;
        this.hp = ITD.hp;
        this.damage = ITD.damage;
        this.speed = ITD.speed;
        this.isAlreadyUsed = ITD.isAlreadyUsed;
        this.name = ITD.name;
        this.number = Itemnumber;
        this.selected = ITD.selected;
        this.Position = ITD.Position;
        this.FileName = ITD.FileName;
    }

    // コンストラクタ
    public ItemData(ItemData ITD) {
        this.type = ITD.type;
        this.hp = ITD.hp;
        this.damage = ITD.damage;
        this.speed = ITD.speed;
        this.isAlreadyUsed = ITD.isAlreadyUsed;
        this.name = ITD.name;
        this.number = ITD.number;
        this.Position = ITD.Position;
        this.FileName = ITD.FileName;
    }

    /// <summary>
    /// Integer division by 100 groups types into bands: type values 203 and 299 both give spices 2,
    /// while 300 gives 3.
    /// </summary>
    internal ITEM_SPICES spices { get { return ((ITEM_SPICES)((int)this.type / 100)); } }

    // アイテムの種類と番号が等しいかを判定
    internal bool itemEquals(ItemData value) {
        // Only type and number are compared, so two separate instances match even when hp or
        // placement differ.
        if (this.type == value.type && this.number == value.number)
            return true;
        else
            return false;
    }

    // アイテムの情報を文字列にして返す
    public override string ToString() {
        // Builds multi-line debug text; a null name appends nothing.
        StringBuilder sb = new StringBuilder();
        sb.Append("\n");
        sb.Append("種類 : ");
        sb.Append(name);
        sb.Append(" : ");
        sb.Append((int)this.type);
        sb.Append("\n番号 : ");
        sb.Append(number);
        sb.Append("\n耐久力 : ");
        sb.Append(this.hp);
        sb.Append("\nダメージ : ");
        sb.Append(this.damage);
        sb.Append("\n速度倍率 : ");
        sb.Append(this.speed);
        sb.Append("\n使用状況 : ");
        sb.Append(this.isAlreadyUsed);
        sb.Append(" アクティブ :  ");
        sb.Append(this.selected);
        sb.Append("座標 :  ");
        sb.Append(this.Position);
        sb.Append("\n");

        return sb.ToString();
    }
}
