/*
 * Shows an item's image, name and description on UI elements, re-applying them every frame from
 * the ItemObject's data and from a sprite pushed in through SetSprite. Each part is drawn only
 * when its Show flag is on.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemDescription : MonoBehaviour {

    [SerializeField]
    ItemObject item;
    [SerializeField]
    Image image;
    [SerializeField]
    Text descriptionText;
    [SerializeField]
    Text nameText;

    [SerializeField]
    bool ShowDescription;
    [SerializeField]
    bool ShowName;
    [SerializeField]
    bool ShowImage;

    Sprite sprite;


    // Use this for initialization
    void Start () {
        Set();
    }

    private void Update() {
        // 表示内容を設定
        Set();
    }

    private void Set() {
        // A null sprite leaves the Image untouched, so it keeps whatever sprite it already had.
        if (ShowImage && null != sprite) {
            image.sprite = sprite;
        }
        if (ShowName && null != item.item) {
            nameText.text = Items.NameStrings[item.item.type];
        }
        if (ShowDescription && null != item.item) {
            descriptionText.text = Items.DescriptionStrings[item.item.type];
        }
    }

    // 画像を設定
    internal void SetSprite(Sprite newSprite) {
        sprite = newSprite;
    }
}
