using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mirrors the selected item button onto a name text, a description text and an image, polling the
/// static selection every frame.
/// </summary>
public class ShowActiveItem : MonoBehaviour {

    [SerializeField]
    Text nameText;
    [SerializeField]
    Image image;
    [SerializeField]
    Text descriptionText;

    ItemData item;
    ItemData item_prev;

    private void Update() {
        if (null == ItemSelectController.activeItemButton) {
            // The placeholder text is written once, when the selection clears, not every frame.
            if (null != item) {
                item = null;
                nameText.text = "---";
                descriptionText.text = "---";
                image.sprite = null;
            }
        }else if (item != ItemSelectController.activeItemButton.item) {
            item = ItemSelectController.activeItemButton.item;
            descriptionText.text = Items.DescriptionStrings[item.type];
            nameText.text = Items.NameStrings[item.type];

            image.sprite = Resources.Load<Sprite>("Images/Items/Thumbnails/" + item.name);
        }
    }

}
