/*
 * One character button in the selection grid. Each frame it mirrors whether its character is in
 * SelectedData into the highlight colour. MakeCharaIcon sets data and CharacterImage, then calls
 * Unlock and SetSprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharaIcon : MonoBehaviour {

	[SerializeField] ChangeColor_Image colorChange;
	[SerializeField] UnlockButton unlocker;
	[SerializeField] Image image;
    [SerializeField] internal Sprite LockedImage;
    internal Sprite CharacterImage;
    internal CHARACTER.CharacterData data;

	public bool selected;
	
	void Start()
    {
		StartCoroutine(colorChange.Change_Color_Flag_OnRunTime());
	}

	void Update()
	{
		// An icon without data is never selected.
		selected = null != data && -1 < SelectedData.IndexOf_Chara(data.Name);
		colorChange.isHighlight = selected;
	}

	internal void Unlock(bool forceTrue = false) {
		if (forceTrue) {
			unlocker.Unlock(true);
		} else {
			if (null == data) {
				unlocker.Lock();
			} else {
				// Unlocked when the name is in the save data's unlocked list, or when it is the
				// one fixed name that needs no save entry.
				if ((-1 < SaveDataObject.unlockedCharacter.IndexOf(data.Name)) || (data.Name == "ハナ")) {
					data.IsUnlocked = true;
				} else {
					data.IsUnlocked = false;
				}
				unlocker.Unlock(data.IsUnlocked);
			}
		}
	}

	internal void SetSprite(bool forceTrue = false) {
		// data is dereferenced here without a check, and IsUnlocked is only current once Unlock
		// has run.
		if (data.IsUnlocked  ||  forceTrue) {
			image.sprite = CharacterImage;
		} else {
			image.sprite = LockedImage;
		}
	}

}
