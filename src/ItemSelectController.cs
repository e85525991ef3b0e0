/*
 * Tracks the single selected item button in a static field shared by every controller instance,
 * moving the focus flag between buttons and playing a tap sound on each change. Requests are
 * ignored while Activated is false.
 */
using UnityEngine;

public class ItemSelectController : MonoBehaviour {

    [System.NonSerialized]
    public static ItemButton activeItemButton;

    public static ITEM_SPICES activeItemType {
        get {
            if (null == activeItemButton) {
                return ITEM_SPICES.NONE;
            }
            return activeItemButton.item.spices;
        }
    }

    private SystemSE se;
    public bool Activated;

    void Start () {
        // Needs an object tagged SEController carrying SystemSE; the reset afterwards only clears
        // an existing selection and plays no sound.
        se = GameObject.FindGameObjectWithTag("SEController").GetComponent<SystemSE>();

        // ボタンをヌルに設定
        SetNull();
    }

    // ボタンを[未選択状態]に設定
    public void SetNull() {
        Set(null);
    }

    // 指定オブジェクトに設定
    public void ChangeItemSelected(ItemButton button) {
        if (!Activated)
            return;

        if (null == button) {
            // 既に選択しているボタンがある場合にそれを解除
            if (null != activeItemButton) {
                Set(null);
            }
        } else if (button.item.itemEquals(Items.NONE)) {
            Set(null);
        } else {
            Set(button);
        }
    }

    // 引数が何も選択していない場合に指定オブジェクトに設定 ヌルの場合は既に選択しているボタンがあったら解除
    public void Set(ItemButton button = null) {
        if (null == button) {
            if (null != activeItemButton) {
                activeItemButton.isFocus = false;

                activeItemButton = null;
            }
        } else if (null == activeItemButton) {
            button.isFocus = true;

            activeItemButton = button;
            se.Play(SystemSE.SE_TYPE.TAPPED_SMALL);
        } else if (activeItemButton.item != button.item) {
            activeItemButton.isFocus = false;   // 既に選択しているボタンを非アクティブ状態にする
            button.isFocus = true;

            activeItemButton = button;
            se.Play(SystemSE.SE_TYPE.TAPPED_SMALL);
        }
    }
}
