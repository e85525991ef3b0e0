/*
 * Carries a scene object's ItemData, starting each instance with its own default one; type copies
 * item.type every frame, or NONE when item is null.
 */
using UnityEngine;

// ゲーム上のアイテムの情報をもつオブジェクト 継承させて扱いやすく
public class ItemObject : MonoBehaviour {

    public ItemData item;
    public ITEM_TYPE type;

    public ItemObject() {
        item = new ItemData();
    }

    private void Update() {
        if (null != item) {
            type = item.type;
        } else {
            type = ITEM_TYPE.NONE;
        }
    }
}
