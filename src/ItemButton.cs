/*
 * Updates one item button's colours every frame from its ItemData and from the scene's
 * ItemSelectController, and forwards taps to that controller. The controller is found by tag at
 * Start; without one, taps do nothing and the background stays highlighted.
 */
using UnityEngine;

public class ItemButton : ItemObject {

    [SerializeField]
    private ChangeColor_OnFocus BackgroundChanger;
    [SerializeField]
    private ChangeColor_Image imageColorChanger;

    private ItemSelectController selector;
    internal bool isFocus;
    internal bool FocusHighlighting;
    public bool isUsed;

    // Use this for initialization
    void Start () {
        var controllerObject = GameObject.FindGameObjectWithTag("ItemController");
        if (null != controllerObject) {
            selector = controllerObject.GetComponent<ItemSelectController>();
        }
    }
	
	// Update is called once per frame
	void Update () {
        // While item is null nothing is updated, so the colours keep their last values.
        if (item != null) {
            isUsed = item.isAlreadyUsed;

            // ボタンの選択度合いに合わせて選択背景色を設定する
            BackgroundChanger.isFocus = isFocus && FocusHighlighting;

            // ボタンがアイテム配置済みならば色を変える
            imageColorChanger.isHighlight = !isUsed;

            if (null != selector) { // 材料調達コントローラーを探し中がnullじゃないなら
                BackgroundChanger.isHighlight = selector.Activated;
            } else {
                BackgroundChanger.isHighlight = true;
            }
        }
    }

    /// <summary>
    /// Focus, selection and sound are handled by the controller, which ignores taps while it is not
    /// Activated.
    /// </summary>
    public void OnTouched() {
        if (null != selector) { // 材料調達コントローラーを探し中がnullじゃないなら
            selector.ChangeItemSelected(this);
        }
    }
}
