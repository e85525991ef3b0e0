using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Power-up button: shows the remaining count, starts the countdown on press and hides its panels
/// when time runs out.
/// </summary>
public class CheatItemObject : MonoBehaviour {

	[SerializeField] Text NumberText;
	[SerializeField] ChangeColor_Gradation gradationPanel;
	[SerializeField] TimerSlide slider;
	[SerializeField] Button button;
	[SerializeField] GameObject panel;
	[SerializeField] CheatTick SE;
	[SerializeField] GameObject Displayer;

    /// <summary>
    /// Static, so all instances share it and the last Update to run wins.
    /// </summary>
    internal static bool Activated = false;

    int Number;
	
	public CheatItem item = new CheatItem();
	
	// Update is called once per frame
	void Update () {
        // Each frame overwrites Number from SelectedData.CheatCount, replacing the value passed to
        // Set_CheatData.
        Number = SelectedData.CheatCount;
		NumberText.text = Number.ToString();

		//チートアイテムが使用中かを保持
		Activated = item.isActive;
        SetActiveDisplay(Displayer, item.isActive);
		SetActiveDisplay(panel, item.isActive);
		SetActiveButton((!item.isUsed) && (0 < Number));
    }

    //パネル表示
    IEnumerator ActiveCheat()
    {
		//SE再生
		SE.Play();
		//整数型でチカチカさせない(時間処理は少数だから、切り上げで)
		int time = Mathf.CeilToInt(item.time);
		// Non-TIMER types lose only declineTime per frame, so RESPAWN's 1 second lasts one frame.
		Displayer.SetActive(true);
		while (0 < item.time)
        {
			//ゲーム終了時effectを終了させる
			if (Phase.ACTION != GameSystemController.phase) {
				SE.Stop();
				yield break;
			}
			//ポーズ時、減衰なし
			if (!Pause.IsPaused()) {
				switch (item.type) {
					default:
						item.time -= item.declineTime;
						break;
					case CHEAT_TYPE.TIMER:
						// TIMER loses real seconds plus decline each frame, e.g. 7 s at 60 fps
						// lasts about 420 frames.
						item.time -= Time.deltaTime + item.declineTime;
						break;
				}
				//SliderUpdate(現在時間, チート時間)
				slider.UpdateValue(item.time, item.activeTime);
				//時間が変化していたら
				if (time != Mathf.CeilToInt(item.time)) {
					//更新
					time = Mathf.CeilToInt(item.time);
				}
            }
            yield return null;
        }
		SE.Stop();
		Displayer.SetActive(false);
    }

	//ボタンのActiveセット
	void SetActiveButton(bool value) {
		// Writes only on change to avoid redundant UI updates each frame.
		if (value != button.interactable) {
			button.interactable = value;
		}
    }
	//パネルのActiveセット
	void SetActiveDisplay(GameObject obj, bool value) {
		if (value != obj.activeInHierarchy) {
			obj.SetActive(value);
		}
	}

	//初期化(PlayAgain.Startのみ)
	public void Set_CheatData(CHEAT_TYPE type, int num)
	{
		//文字列TypeをItemTypeに型変換
		TryParse.CheatItem_TryParse_OnType(type, out item);
		// The item is replaced by the parsed preset, so any earlier use state is lost.
		Number = num;
		//Setting the IsActive property of behaviour.
		SetActiveButton((!item.isUsed) && (0 < Number));
		//for not changing activity at frame1.
		Displayer.SetActive(item.isActive);
	}

	//ボタンが押されたら
	public void OnTouched()
	{
		//ゲーム実行中か && ポーズ解除されてるか && 使われていないか && 使用個数があるか
		if (!Pause.IsPaused() && (GameSystemController.phase == Phase.ACTION) && (!item.isUsed) && (0 < Number)) {
			//使用中にする
			item.isUsed = true;
			//セーブデータ減算
			SaveDataObject.Plus_CheatItem(item.type, -1);
			//メモリ減算
			SelectedData.CheatCount--;
			//パネル表示
			SetActiveDisplay(panel, true);
			// The save count and CheatCount are decremented before this check, so a NONE item
			// still uses one up but runs no countdown.
			if (item.type != CHEAT_TYPE.NONE) { 
				StartCoroutine(ActiveCheat());
			}
		}
	}
}
