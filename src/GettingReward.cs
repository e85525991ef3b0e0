/*
 * Grants a list of rewards to the save data and shows one banner for each newly granted reward.
 * GetRewards filters and applies each reward, filling showList. Then show rebuilds the banner
 * children under Parent from that list. The bool result tells the caller whether anything new was
 * granted.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GettingReward : MonoBehaviour
{
	[SerializeField]
	private GameObject Banner;
	[SerializeField]
	private Transform Parent;
	//表示する報酬アイテムリスト。
	private List<RewardItem> showList = new List<RewardItem>();

	/// <summary> Gets the rewards. </summary>
	/// <returns>true if any reward was obtained and shown.</returns>
	/// <param name="rewardList">Reward list.</param>
    public bool GetRewards(List<RewardItem> rewardList) {
		//初期化処理。
		showList.Clear ();
		//全報酬を解析。
		foreach (RewardItem item in rewardList) {
			switch (item.Type) {
			case REWARD_TYPE.CHEAT:
				//一度きりの場合、クリア済みのステージでは報酬を得ない。
				if (item.isOnce) {
					// A once-only cheat is skipped when the currently selected stage already has
					// at least one cleared point saved.
					SaveData result = SaveDataObject.Get_Stage_Data (SelectedData.Stage);
					if (result != null && 0 < result.ClearedPoint.Count) {
						continue;
					}
				}
				CHEAT_TYPE type;
				// A name that does not parse to a cheat type, or a count of zero or less, grants
				// and shows nothing.
				if (TryParse.CHEAT_TYPE_TryParse (item.Name, out type)) {
					if (0 < item.Number) {
						SaveDataObject.Add_CheatItem (type, item.Number);
						showList.Add (item);
					}
				}
				break;
			case REWARD_TYPE.CHARACTER:
				//取得済みの報酬は表示しない。
				if (!SaveDataObject.Contains_Chara_Unlocked (item.Name)) {
					SaveDataObject.Add_Chara_Unlocked (item.Name);
					showList.Add (item);
				}
				break;
			default:
				continue;
			}
		}
		//プレハブ生成して表示させる。
		show (Parent);
		//取得報酬があるか否か
		return 0 < showList.Count;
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
			// SetParent keeps the world transform by default, so scale is set back to 1 afterwards
			// to keep the banner at its prefab size.
			banner.transform.localScale = new Vector3 (1f, 1f, 1f);
			banner.GetComponent<RewardBanner> ().Show (item);
		}
	}
}
