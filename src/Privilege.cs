/*
 * Lets the player type a bonus code and redeems it once. privilegeList maps each accepted code to
 * its rewards. OnCheck looks up the typed text, hands the rewards of an unused code to
 * GettingReward, records the code in SaveDataObject.usedCode and writes the save. Start hides the
 * panel and the button. WaitForLoad shows the button only after characters, save data and
 * AllStage.targetNum_Loaded are all ready, and only while some code is still unused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Privilege : MonoBehaviour
{
	#region  data
	internal static readonly Dictionary<string, List<RewardItem>> privilegeList = new Dictionary<string, List<RewardItem>> {
		//テスト用
		{"zr6tNy8C7", new List<RewardItem>(){
				new RewardItem(REWARD_TYPE.CHEAT, "TIMER", 3, true),
				new RewardItem(REWARD_TYPE.CHARACTER, "ナギ", 0, false)}
		},
	};

	#endregion


	[SerializeField]
	private InputField input;
	[SerializeField]
	private Text input_Result;
	[SerializeField]
	private GettingReward rewardGetter;
	[SerializeField]
	private GameObject panel;
	[SerializeField]
	private SEObject errorSE;

	[SerializeField]
	GameObject Button;

	private void Start() {
		ResetText ();
		panel.SetActive (false);
		Button.SetActive (false);
		StartCoroutine (WaitForLoad());
	}

	private IEnumerator WaitForLoad() {
		while (!AllCharacters.Loaded || !SaveDataObject.SaveDataLoaded || !AllStage.targetNum_Loaded) {
			yield return null;
		}
		if (!AllPrivilegesObtained ()) {
			Button.SetActive (true);
		}
	}

	/// <summary>
	/// Resets the text.
	/// </summary>
	public void ResetText() {
		input_Result.text = string.Empty;
		input.text = string.Empty;
	}

    /// <summary>
    /// 入力のチェック。
    /// </summary>
    public void OnCheck() {
        // Only CRLF pairs are stripped, so surrounding spaces or a lone newline make the lookup
        // miss.
        string inputStr = input.text.Replace("\r\n", string.Empty);
        if (privilegeList.ContainsKey(inputStr)) {
			//入力が正しい場合。
            if (!SaveDataObject.usedCode.Contains(inputStr)) {
				//入力と未使用の場合報酬を返す。
                bool result = rewardGetter.GetRewards(privilegeList[inputStr]);
                ShowText(true, result);
				panel.SetActive (result);
				// The code is marked used and saved even when result is false, which happens when
				// every reward was already held or was skipped. ShowText then reports it as
				// already unlocked.
				SaveDataObject.usedCode.Add (inputStr);
				WriteSaveData.Write (true, Const.NULL_VECTOR);
            }
			else{
                ShowText(true, false);
            }
        } else {
            ShowText(false, false);
        }
    }

	/// <summary>
	/// Shows the text.
	/// 結果をテキストに表示する。
	/// </summary>
	/// <param name="result">Result.</param>
	/// <param name="isvalid">Isvalid.</param>
	public void ShowText(bool result, bool isvalid = false) {
		if (!result) {
			input_Result.text = "コードが正しくありません。";
			errorSE.play ();
		} else if (!isvalid) {
			input_Result.text = "すでにアンロックされています。";
			errorSE.play ();
		} else {
			input_Result.text = string.Empty;
		}
	}

	/// <summary>
	/// 全報酬を入手していればtrueを返す。
	/// </summary>
	/// <returns><c>true</c>, if privileges obtained was alled, <c>false</c> otherwise.</returns>
	private bool AllPrivilegesObtained() {
		// With an empty privilegeList the loop finds nothing missing and returns true, so the
		// button stays hidden.
		if (SaveDataObject.usedCode == null) {
			return false;
		}
		foreach (KeyValuePair<string, List<RewardItem>> keyvalue in privilegeList) {
			if (!SaveDataObject.Contains_UsedCode (keyvalue.Key)) {
				return false;
			}
		}
		return true;
	}
}
