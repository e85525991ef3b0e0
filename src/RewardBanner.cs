/*
 * Fills one reward banner's name, description and image from a RewardItem.
 */
using UnityEngine;
using UnityEngine.UI;


public class RewardBanner : MonoBehaviour
{
	[SerializeField]
	Text nameText;
	[SerializeField]
	Text DescriptionText;
	[SerializeField]
	Image itemImage;

	public void Show(RewardItem item) {
		Sprite image = null;
		// A null item shows dashes and clears the image; an unknown type shows dashes with no
		// image.
		if (item == null) {
			nameText.text = DescriptionText.text = "---";
			itemImage.sprite = image;
			return;
		}
		switch (item.Type) {
		case REWARD_TYPE.CHEAT:
			// Every cheat reward gets the timer image and text whatever its name; only the count
			// varies, e.g. Number 3 shows " x3".
			image = Resources.Load<Sprite> ("Images/Items/thumbnails/Timer_thumb");
			DescriptionText.text = "ゲーム中1回だけ、先生の動きを数秒間完全に止める。";
			nameText.text = "強制停止タイマー" + " x" + item.Number.ToString ();
			break;
		case REWARD_TYPE.CHARACTER:
			string fileName = string.Empty;
			// If the name is unknown, TryGetValue leaves fileName null before the path is built.
			AllCharacters.NameList.TryGetValue (item.Name, out fileName);
			string path = "Images/Characters" + MakeFilePath.GetPath_Character (fileName, ImageScale.ICON_LARGE);
			image = Resources.Load<Sprite> (path);
			DescriptionText.text = "キャラクター選択から使用可能。";
			nameText.text = item.Name;
			break;
		default:
			nameText.text = DescriptionText.text = "---";
			break;
		}
		itemImage.sprite = image;
	}
}
