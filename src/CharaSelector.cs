/*
 * Handles a character icon press: it puts the icon's character into slot
 * CharacterSelect.selectableIndex of SelectedData and redraws the SelectedCharacterDisplay on the
 * object tagged "Controller".
 */
using UnityEngine;
using UnityEngine.UI;

public class CharaSelector : MonoBehaviour {

	[SerializeField] CharaIcon icon;
	[SerializeField] Button button;
	SelectedCharacterDisplay displayer;

	// Use this for initialization
	void Start () {
		displayer = GameObject.FindGameObjectWithTag("Controller").GetComponent<SelectedCharacterDisplay>();
	}

	void Update()
	{
		if (null == icon.data) return;
		int i = SelectedData.IndexOf_Chara(icon.data.Name);
		// A character already placed in another slot gets a disabled button; one in the current
		// slot keeps the focus.
		if (-1 < i && CharacterSelect.selectableIndex != i) {
			button.interactable = false;
		} else if (CharacterSelect.selectableIndex == i) {
			button.Select();
		}
	}

	//ボタンが押されたら、Selecteddataを更新
	public void OnTouched()
	{
		if (null == displayer) return;
		// Looks the character up by reference in Characters, while Update matches by name.
		int id = SelectedData.Characters.IndexOf(icon.data) ;
		if (-1 < id && CharacterSelect.selectableIndex != id) {
			return;
		}
		SelectedData.Set_Chara(icon.data, CharacterSelect.selectableIndex);
		displayer.ShowCharacter();
	}
}
