/*
 * Switches between one-character and two-character selection. Set shows the second character panel
 * and highlights the two-character button only when at least two characters are unlocked and
 * SelectedData.ActiveCount is two or more. With fewer unlocked characters it shows the error text
 * instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterListShower : MonoBehaviour {

	[SerializeField] GameObject Character2;//二人目選択パネル
	[SerializeField] GameObject button2;//二人目選択ボタン
	[SerializeField] ChangeColor_Image buttonColor1;//ひとりボタンカラー
	[SerializeField] ChangeColor_Image buttonColor2;//ふたりボタンカラー
	[SerializeField] GameObject ErrorText;//エラー文
	[SerializeField] SEObject ErrorSE;//エラー音

	void Start()
	{
		Set();
	}

	void Set(bool SEActive = false) {
		if (2 <= SaveDataObject.unlockedCharacter.Count) {//解放キャラと二人目が活性化している場合
			if (null != SelectedData.Characters && 2 <= SelectedData.ActiveCount) {
				ButtonActive(true);
			} else {
				ButtonActive(false);
			}
			ErrorText.SetActive(false);//エラーを表示しない
		} else {
			ButtonActive(false);//ボタン不活性
			ErrorText.SetActive(true);//エラー表示
			// The error sound plays only after a button press, never from Start.
			if (SEActive) ErrorSE.play();
		}
	}

	void ButtonActive(bool value) {
		Character2.SetActive (value);
		buttonColor2.isHighlight = value;
		buttonColor1.isHighlight = !value;
	}

	public void OnButtonTouched(int index) {
		// ActiveCount is stored even when fewer than two characters are unlocked; Set then keeps
		// the one-character state.
		SelectedData.ActiveCount = index;
		Set(true);
	}

}
