/*
 * Builds a fixed catalogue of six items, three walls and then three traps, when the component is
 * constructed. On Start it spawns one prefab copy per item under the given parent, in list order.
 * Each copy gets its ItemData through ItemObject and its thumbnail through ItemDescription, which
 * then draws the image and texts itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllItemDescription : MonoBehaviour {

    private List<ItemData> itemList;

    [SerializeField]
    private GameObject prfb;
    [SerializeField]
    private Transform parent;

    public AllItemDescription() {
        List<ItemData> il = new List<ItemData>();

        il.Add(Items.WALL_NORMAL);
        il.Add(Items.WALL_STRONG);
        il.Add(Items.WALL_DAMAGE);

        il.Add(Items.TRAP_STOP);
        il.Add(Items.TRAP_DAMAGE);
        il.Add(Items.TRAP_SLOW);
        itemList = il;

    }


    // Use this for initialization
    void Start () {
        DisplayItems(itemList, parent);
    }



    // アイテムのリストから画像を表示するオブジェクトを生成し指定してるオブジェクト下に並べて生成
    private void DisplayItems(List<ItemData> itemList, Transform Parent) {
        if (null == itemList)
            return;

        // Resources.Load returns null for a missing thumbnail, and ItemDescription then leaves its
        // image as it was.
        for (int i = 0; itemList.Count > i; i++) {
            // アイテムのリストからアイテムを1つ取り出し画像を読み込む
            Sprite loadedSprite = Resources.Load<Sprite>("Images/Items/Thumbnails/" + itemList[i].FileName);

            // そのアイテムを表示するようのオブジェクトを生成し並べて配置する
            GameObject obj = Instantiate(prfb);
            // SetParent keeps the world transform by default, so scale and rotation are reset to
            // identity straight after.
            obj.GetComponent<RectTransform>().SetParent(Parent);
            obj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            obj.GetComponent<RectTransform>().rotation = new Quaternion(0, 0, 0, 1);

            // アイテム説明用のオブジェクトにそのアイテムの情報を渡す
            obj.GetComponent<ItemObject>().item = itemList[i];
            obj.GetComponent<ItemDescription>().SetSprite(loadedSprite);
        }
    }
}
