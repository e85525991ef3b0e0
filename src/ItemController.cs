/*
 * Places, swaps, removes and destroys wall and trap items, keeping in step the ItemData flags
 * isAlreadyUsed and Position, the map point status (TRAP while a trap stands there, BED after),
 * the NavMeshSourceTag on built walls, and the material shown. Walls are fixed scene objects that
 * switch between built and unbuilt; traps are spawned from itemPrefab and destroyed. Player edits
 * pass through Remove, which acts only in PREPARETION, while Set_Damage and DestroyObject have no
 * phase check.
 */
using UnityEngine;

public class ItemController : MonoBehaviour {

    [SerializeField]
    private GameSE_Item SE;
    [SerializeField]
    private MainGameData MGD;
    [SerializeField]
    private GameObject itemPrefab;
    // マテリアル指定用フィールド
    // トラップ用
    [SerializeField]
    private Material material_Trap_stop;
    [SerializeField]
    private Material material_Trap_damage;
    [SerializeField]
    private Material material_Trap_slow;
    // かべ用
    [SerializeField]
    private Material material_Wall_default;
    [SerializeField]
    private Material material_Wall_normal;
    [SerializeField]
    private Material material_Wall_strong;
    [SerializeField]
    private Material material_Wall_damage;


    /// <summary>
    /// Toggles a wall slot between built and unbuilt. Without obj, the wall is found by matching
    /// item.Position against each ATTACHABLEWALL's local position, so only an item already placed
    /// on a wall can toggle it this way.
    /// </summary>
    internal void Set_Wall(ItemData item, GameObject obj = null) {
        // 既に配置済みかを保存して設置後に再度
        bool used = item.isAlreadyUsed;

        // 引数にオブジェクトがないならばタグと座標から検索する
        if (null == obj) {
            // 座標は既に保存されているのでItemデータから取得
            obj = Get_Object_FromTagAndVector("ATTACHABLEWALL", item.Position);
            // When no wall sits at that position the call ends with no change and no sound.
            if (null == obj) {
                return;
            }
        }

        // 既に設置されている用なら削除
        if (obj.GetComponent<attachableWallData>().isBuilt) {
            // Remove returns early outside the PREPARETION phase, so the toggle does nothing then.
            Remove(obj, true);
        } else {
            // アイテムの使用状況
            item.isAlreadyUsed = true;
            // 座標をアイテムデータに保存
            item.Position = obj.transform.localPosition;
            // オブジェクトにアイテムの情報を保存
            obj.GetComponent<ItemObject>().item = item;
            // 配置済みの状態にする
            obj.GetComponent<attachableWallData>().isBuilt = true;
            // 変わった見た目に合わせて見た目のオブジェクトを変える
            SetMaterial_Walls(item.type, ref obj);
            // 壁の情報に登録
            obj.AddComponent<NavMeshSourceTag>();
            // 効果音再生
            SE.Play(GameSE_Item.SE_TYPE.SET_WALL);
        }
    }

    /// <summary>
    /// Spawns a trap under the TRAP_ROOT object at the local position and marks the map point TRAP.
    /// It refuses a null point, a used item on a BED point, an item with hp of 0 or less, and any
    /// item whose spices is not TRAP. Remove later turns this position's x and z back into map
    /// indices.
    /// </summary>
    internal void Set_Trap(MapPointData point, ItemData item, Vector3 position) {
        GameObject obj = null;

        if (null == point)
            return;

        // 設置用ベッドの場合はすでに置かれているかどうか
        if (item.isAlreadyUsed && point.status == POINT_TYPE.BED)
            return;

        // 体力の判定
        if (0 >= item.hp)
            return;

        // アイテムの種類がトラップの場合
        if (item.spices == ITEM_SPICES.TRAP) {
            // オブジェクトを生成
            obj = Instantiate(itemPrefab);
            // 親を設定
            obj.transform.parent = GameObject.FindGameObjectWithTag("TRAP_ROOT").transform;
            // 設置座標
            obj.transform.localPosition = position;
            // サイズ
            obj.transform.localScale = new Vector3(1, 1, 1) * 0.75f;
            // オブジェクトの見た目
            SetMaterial_Traps(item.type, ref obj);
            // 置かれている場所のステータス
            point.status = POINT_TYPE.TRAP;
            // 使用中に設定
            item.isAlreadyUsed = true;
            // アイテム情報を格納
            var itemObj = obj.GetComponent<ItemObject>();
            // itemObj.item is the same ItemData reference as item, so the caller's item also
            // receives the position.
            itemObj.item = item;
            itemObj.item.Position = position;
            // 効果音
            SE.Play(GameSE_Item.SE_TYPE.SET_ITEM);
        }
    }


    // 引数のitemをobjにセット
    // 配置済みのオブジェクトがタグ同じ、アイテムのタイプが違う場合は削除する
    internal void ReplaceItem(GameObject obj, ItemData item) {
        // objに保存してあるアイテム情報
        var placedItem = obj.GetComponent<ItemObject>().item;

        // アイテムのタイプが違うかアイテムが使用中の場合は削除
        if (placedItem.spices != item.spices || item.isAlreadyUsed) {
            // A different category, or an incoming item already placed elsewhere, removes the
            // current occupant instead; the incoming item is left untouched, and outside
            // PREPARETION nothing happens.
            Remove(obj);
        } else {
            // 配置済み状態を解除
            placedItem.isAlreadyUsed = false;
            // 空間に無いことを示す
            placedItem.Position = Const.NULL_VECTOR;

            // 配置済み状態を設定
            item.isAlreadyUsed = true;
            // 座標設定
            item.Position = obj.transform.localPosition;


            // The old item is released and the new one takes over the same object, so a built wall
            // changes type in place with its built flag and NavMeshSourceTag kept.
            obj.GetComponent<ItemObject>().item = item;
            // トラップに関してはマテリアルを変える
            if ("ATTACHABLEWALL" == obj.tag)
                SetMaterial_Walls(item.type, ref obj);
            else
                SetMaterial_Traps(item.type, ref obj);
            // 効果音再生
            SE.Play(GameSE_Item.SE_TYPE.SET_ITEM);
        }
    }

    // アイテムを配置済み状態から解除し、空間から削除する
    internal void Remove(GameObject obj, bool PlaySound = true) {
        // Editing is allowed only in the PREPARETION phase.
        if (GameSystemController.phase != Phase.PREPARETION) {
            return;
        }

        // The ItemData outlives removal; clearing its flags is what lets the same item be placed
        // again.
        var removedItem = obj.GetComponent<ItemObject>().item;

        removedItem.isAlreadyUsed = false;  // 配置済み状態の解除
        removedItem.Position = Const.NULL_VECTOR;   // 空間からの削除

        if ("TRAP" == obj.tag) {   // トラップは削除
            // Map indices come from local x and z cast to int, which truncates: local (2.9, 0,
            // 4.1) reads point (2, 4).
            Vector2 pos = new Vector2(obj.transform.localPosition.x, obj.transform.localPosition.z);
            MGD.MAP.GetPoint((int)pos.x, (int)pos.y).status = POINT_TYPE.BED;   // 置かれていた場所の状態を元に戻す

            // 削除
            Destroy(obj);
        } else if ("ATTACHABLEWALL" == obj.tag) {
            // 壁情報を持っていれば削除
            Destroy(obj.GetComponent<NavMeshSourceTag>());

            // 配置済み状態の解除
            obj.GetComponent<attachableWallData>().isBuilt = false;

            // A wall object is never destroyed here; it goes back to unbuilt with the default
            // inner material.
            Renderer render = obj.transform.Find("inside").GetComponent<Renderer>();
            // マテリアルを元に戻す
            render.material = material_Wall_default;
        }

        if (PlaySound) {
            SE.Play(GameSE_Item.SE_TYPE.RECOVERED); // 効果音
        }
    }

    // ダメージを与える
    // 耐久力が0以下ならオブジェクトを削除する
    internal void Set_Damage (GameObject obj, int value) {
        if (null != obj) {
            // hp is reduced before the check, so it can go negative: hp 30 hit for 50 leaves -20
            // and the object is destroyed.
            obj.GetComponent<ItemObject>().item.hp -= value;
            if (0 >= obj.GetComponent<ItemObject>().item.hp) {
                DestroyObject(obj);
            }
        }
    }

    // 引数のオブジェクトを破壊する
    internal void DestroyObject (GameObject obj) {
        Destroy(obj.GetComponent<NavMeshSourceTag>()); // 壁しか持ってないので消えるはず 経路探索を有効にするために消す

        // These indices are rounded, so a local x of 2.6 reads column 3; only traps reset their
        // map point.
        int x = Mathf.RoundToInt(obj.transform.localPosition.x);
        int z = Mathf.RoundToInt(obj.transform.localPosition.z);
        // ステージ配列の整合性を取る
        var item = obj.GetComponent<ItemObject>().item;
        if (null != item) {
            // トラップだった場合は設置可能場所に戻しておく
            if (item.spices == ITEM_SPICES.TRAP) {
                MGD.MAP.GetPoint(x, z).status = POINT_TYPE.BED;
            }
        }

        // 破壊
        Destroy(obj);
        // The ItemData keeps isAlreadyUsed and Position; only the scene object, the map point and
        // the sound change.
        SE.Play(GameSE_Item.SE_TYPE.DESTROYED);
    }

    private bool NotAttachedWall_Destroyed = false;
    // 設置前の壁を削除
    internal void DestroyWalls_NotAttached() {
        if (NotAttachedWall_Destroyed)
            return;

        // 壁のゲームオブジェクトを取得
        GameObject[] walls = GameObject.FindGameObjectsWithTag("ATTACHABLEWALL");

        // 設置していなければ削除
        foreach (GameObject wall in walls) {
            // Unbuilt walls leave the scene; built ones stay but lose the BoxCollider on their
            // "inside" child, which then no longer takes physics hits.
            if (wall.GetComponent<attachableWallData>().isBuilt == false) {
                Destroy(wall.gameObject);
            } else {
                // 設置後はゲーム開始時に当たり判定を消しておく
                BoxCollider col = wall.transform.Find("inside").GetComponent<BoxCollider>();
                Destroy(col);
            }
        }
    }

    // トラップのマテリアルを変化させる
    private void SetMaterial_Traps(ITEM_TYPE type, ref GameObject obj) {
        Material mat = null;

        // The Renderer is on the trap object itself; a type other than the three traps leaves mat
        // null and assigns null.
        switch (type) {
            case ITEM_TYPE.TRAP_STOP: // 移動停止トラップ
                mat = material_Trap_stop;
                break;
            case ITEM_TYPE.TRAP_DAMAGE: // ダメージトラップ
                mat = material_Trap_damage;
                break;
            case ITEM_TYPE.TRAP_SLOW: // 減速トラップ
                mat = material_Trap_slow;
                break;
            default:
                break;
        }

        // マテリアルを設定
        obj.GetComponent<Renderer>().material = mat;
    }

    // 壁オブジェクトのマテリアルを変化させる
    private void SetMaterial_Walls(ITEM_TYPE type, ref GameObject obj) {
        // Unknown types fall back to material_Wall_default, the same material Remove restores,
        // applied to the child named "inside".
        Material mat = null;

        // マテリアル変更
        switch (type) {
            case ITEM_TYPE.WALL_NORMAL: // 通常の壁
                mat = material_Wall_normal;
                break;
            case ITEM_TYPE.WALL_STRONG: // 丈夫な壁
                mat = material_Wall_strong;
                break;
            case ITEM_TYPE.WALL_DAMAGE:// 敵にダメージを与える壁
                mat = material_Wall_damage;
                break;
            default:
                mat = material_Wall_default;
                break;
        }

        // 内側の見た目を変える
        Renderer render = obj.transform.Find("inside").GetComponent<Renderer>();
        render.material = mat;
    }

    // タグと座標から壁を検索
    private GameObject Get_Object_FromTagAndVector(string tag, Vector3 position) { 
        // Linear scan of every tagged object; the first whose local position equals position wins
        // (Unity's Vector3 == tolerates tiny float differences), otherwise null.
        GameObject[] walls = GameObject.FindGameObjectsWithTag(tag);
        foreach(GameObject wall in walls) {
            if (position == wall.transform.localPosition)
                return wall;
        }

        return null;
    }
}
