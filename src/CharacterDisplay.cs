/*
 * Shows one character's image, name and items in UI elements set in the inspector. Each part is
 * gated by its Show flag and skipped when its target is not assigned. show passes the data to
 * Display, which either fills the parts or resets them to an empty image path, the name "---" and
 * a cleared item list. Item entries are built from itemPrefab and set up per Item_showMode.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterDisplay : MonoBehaviour {

	/// <summary>
	/// TO_FORWARD_PANEL sets only the sprite; DESCRIPTION hands the item and sprite to ItemObject
	/// and ItemDescription; BUTTON fills ItemButton and a named child panel.
	/// </summary>
	public enum Item_showMode { TO_FORWARD_PANEL, DESCRIPTION , BUTTON }; 
	[SerializeField] Item_showMode itemShowMode;
	[SerializeField] ImageScale imageScale;
	[SerializeField] Image imageObj;
	[SerializeField] Text textObj;
	[SerializeField] Transform parentObj;
	[SerializeField] GameObject itemPrefab;

	[SerializeField] bool ShowName;
    [SerializeField] bool ShowImage;
    [SerializeField] bool ShowItem;
	/// <summary>
	/// When true, existing item children are kept and new ones are appended, so entries pile up
	/// across calls.
	/// </summary>
	[SerializeField] bool ItemIsTotal;
	[SerializeField] bool FocusHighlighting;

	internal void show(CHARACTER.CharacterData data)
	{
		//UICanvasのImageを読み込む
		if (ShowImage  ||  ShowItem  ||  ShowName) {
            Image img = null != imageObj ? imageObj : null;
            Text text = null != textObj ? textObj : null;
            Transform par = null != parentObj ? parentObj : null;
            if (data != null) {
                Display(data, img, text, par);
            }
            else {
                Display(null, img, text, par);
            }
        }
	}

    private void Display(CHARACTER.CharacterData data, Image img , Text text, Transform ItemParent)
    {
        //データがある場合、データ開示
        if (data != null) {
            if (ShowImage  &&  null != img) {
                LoadImage(data.FileName, img , imageScale);
            }
            if (ShowName  &&  null != text) {
                SetName(data.Name, text);
            }
            if (ShowItem  &&  null != ItemParent) {
                DisplayItems(data.ItemList, ItemParent);
            }
        }
        //データがなかった場合、初期化
        else {
            if (ShowImage  &&  null != img) {
                LoadImage(string.Empty, img , imageScale);
            }
            if (ShowName  &&  null != text) {
                SetName("---", text);
            }
            if (ShowItem  &&  null != ItemParent ) {
                DisplayItems(null, ItemParent);
            }
        }
    }

	private void LoadImage(string CharacterName, Image img, ImageScale scale)
	{
		//キャラクター画像を読み込む
		string path = "Images/Characters" + MakeFilePath.GetPath_Character(CharacterName, scale);
		Sprite sprite = Resources.Load<Sprite>(path);
        // A missing resource clears the sprite instead of leaving the previous character's image.
        if (null == sprite) {
            img.sprite = null;
            return;
        }
		img.sprite = sprite;
	}

    private void SetName(string CharacterName, Text textarea)
	{
		//キャラクター名を設定する
		textarea.text = CharacterName;
	}

	private void DisplayItems(List<ItemData> itemList, Transform Parent)
    {
        //アイテム取得
		if (!ItemIsTotal) {
			foreach (Transform child in Parent.transform) {
				// Destroy takes effect at the end of the frame, so the old children still exist
				// while the new ones are added.
				GameObject.Destroy(child.gameObject);
			}
		}
        // Clearing happens before this check, so a null list empties the panel unless ItemIsTotal
        // is set.
        if (null == itemList) return;

        for (int i = 0;  itemList.Count > i;  i++) {   
            //アイテムスプライト
            Sprite sprite = Resources.Load<Sprite>("Images/Items/Thumbnails/"+ itemList[i].FileName);
            //アイテムプレハブ作成
            GameObject obj = Instantiate(itemPrefab);
            // SetParent keeps world scale by default, so the local scale is set to 1 afterwards to
            // match the parent.
            obj.GetComponent<RectTransform>().SetParent(Parent);
            obj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            obj.GetComponent<RectTransform>().rotation = new Quaternion(0, 0, 0, 0);
			//設定に応じて変更
			switch (itemShowMode) {
			case Item_showMode.TO_FORWARD_PANEL:
				// This clears the component's own field, not a per-item value, so it stays false
				// for later calls, including any in BUTTON mode.
				FocusHighlighting = false;
				obj.GetComponent<Image>().preserveAspect = true;
				obj.GetComponent<Image>().sprite = sprite;
				break;
			case Item_showMode.DESCRIPTION:
				FocusHighlighting = false;
				obj.GetComponent<ItemObject>().item = itemList[i];
				obj.GetComponent<ItemDescription>().SetSprite(sprite);
				break;
			case Item_showMode.BUTTON:
				obj.GetComponent<ItemButton>().item = itemList[i];
				// The BUTTON prefab needs a child with exactly this name that holds an Image.
				obj.transform.Find("アイテムパネル").GetComponent<Image>().sprite = sprite;
				obj.GetComponent<ItemButton>().FocusHighlighting = FocusHighlighting;
				break;
			}
        }
    }
}
