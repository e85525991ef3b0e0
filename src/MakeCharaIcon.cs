/*
 * Builds the character icon buttons. SetSpriteToList loads one sprite per name into a dictionary.
 * MakeInstance_SetData or MakeInstance_NotData then creates one button per character under Parent
 * and takes its sprite from that dictionary by name. Sprites must be loaded first, since both
 * makers index the dictionary directly.
 */
using System.Collections.Generic;
using UnityEngine;
using CHARACTER;
public class MakeCharaIcon : MonoBehaviour {

	[SerializeField] ImageScale SCALE;
	[SerializeField] GameObject ButtonPrefab;
	[SerializeField] Transform Parent;
    [SerializeField] Sprite LockedImage;
    [SerializeField] bool ForceUnlock;

	//キャラ名とスプライトのDictionary
    Dictionary<string, Sprite> characterSprites = new Dictionary<string, Sprite>();

    //キャラ(スプライト)をDictionaryに格納
    internal void SetSpriteToList(List<string> namelist)
    {
        foreach (var name in namelist)
        {
            string path = "Images/Characters" + MakeFilePath.GetPath_Character(name, SCALE);
            Sprite sprite = Resources.Load<Sprite>(path);
            // Add throws on a duplicate name, and a missing resource is stored as a null sprite.
            characterSprites.Add(name, sprite);
        }
    }

    internal void MakeInstance_SetData(List<CharacterData> charaDataList)
    {
        foreach (var data in charaDataList) {
            
            // The lookup uses FileName, so the names given to SetSpriteToList must be file names;
            // a missing key throws KeyNotFoundException.
            Sprite sprite = characterSprites[data.FileName];

            //プレハブ作成
			GameObject obj = Instantiate(ButtonPrefab);
            //親オブジェクト設定
            obj.GetComponent<RectTransform>().SetParent(Parent);
            obj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

            obj.GetComponent<UnityEngine.UI.Image>().preserveAspect = true;
			obj.GetComponent<CharaIcon> ().CharacterImage = sprite;
			obj.GetComponent<CharaIcon> ().data = data;
			// Unlock runs before SetSprite because SetSprite reads the IsUnlocked that Unlock
			// sets; ForceUnlock bypasses both checks.
			obj.GetComponent<CharaIcon> ().Unlock (ForceUnlock);
			obj.GetComponent<CharaIcon>().SetSprite(ForceUnlock);
        }
    }

	/// <summary>
	/// These buttons get no CharaIcon data, so a CharaIcon on them shows them as unselected.
	/// </summary>
	internal void MakeInstance_NotData(List<string> nameList)
    {
        foreach (var name in nameList)
        {
            Sprite sprite = characterSprites[name];

            //プレハブ作成
			GameObject obj = Instantiate(ButtonPrefab);
            //親オブジェクト設定
            obj.GetComponent<RectTransform>().SetParent(Parent);
            // The local scale is reset after reparenting so the icon matches the parent's scale.
            obj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

            obj.GetComponent<UnityEngine.UI.Image>().preserveAspect = true;
            obj.GetComponent<UnityEngine.UI.Image>().sprite = sprite;
        }
    }
}
