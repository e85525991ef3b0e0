/*
 * Gives one timer cheat item on demand and shows it as a banner on a panel that Start hides.
 * GetRewards_OnCheat adds the item to save data, opens the panel and rebuilds the banners from
 * showList.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GettingReward_OnGameOver : MonoBehaviour
{
	[SerializeField]
	private GameObject Banner;
	[SerializeField]
	private Transform Parent_ForCheat;
	[SerializeField]
	private GameObject panel;
	//表示する報酬アイテムリスト。
	private List<RewardItem> showList = new List<RewardItem>();

	private void Start() {
		panel.SetActive (false);
	}


	/// <summary> Gets the rewards. 報酬を得る。 </summary>
    public void GetRewards_OnCheat() {
        Debug.Log("get cheat");
        SaveDataObject.Add_CheatItem(CHEAT_TYPE.TIMER, 1);
        panel.SetActive(true);
        // showList is not cleared in this class, so each call adds another entry and a second call
        // shows two banners.
        showList.Add(new RewardItem(REWARD_TYPE.CHEAT, "TIMER", 1, false));
		//プレハブ生成して表示させる。
        show(Parent_ForCheat);
    }

	/// <summary> プレハブ生成して表示させる。 </summary>
	/// <param name="Parent">生成親TransformObject.</param>
	private void show(Transform Parent) {
		//子の削除処理
		foreach (Transform child in Parent) {
			Destroy (child.gameObject);
		}
		//生成処理
		foreach (RewardItem item in showList) {
			GameObject banner = Instantiate (Banner);
			banner.transform.SetParent (Parent);
			banner.transform.rotation = new Quaternion (0f, 0f, 0f, 0f);
			banner.transform.localScale = new Vector3 (1f, 1f, 1f);
			banner.GetComponent<RewardBanner> ().Show (item);
		}
	}
}
