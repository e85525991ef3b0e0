/*
 * CheatItem holds one cheat's type, full duration, remaining time, per-frame decline and used
 * flag, and CheatClass keeps preset instances. An item counts as active while it is used and time
 * remains, and Reset restores the full duration.
 */
using UnityEngine;

public static class CheatClass {
	
	public readonly static CheatItem NONE = new CheatItem(CHEAT_TYPE.NONE, 0, 0);
	/// <summary>
	/// Arguments are type, active time and decline: TIMER lasts 7 seconds with no extra decline,
	/// and RESPAWN lasts 1 with decline 1.
	/// </summary>
	public readonly static CheatItem TIMER = new CheatItem(CHEAT_TYPE.TIMER, 7, 0);
	public readonly static CheatItem RESPAWN = new CheatItem(CHEAT_TYPE.RESPAWN, 1, 1);

}

public class CheatItem{

	//アイテムギミックタイプ
	private CHEAT_TYPE itemType; public CHEAT_TYPE type
	{
		get { return itemType; }
		private set { if (value != itemType) itemType = value; }
	}

	//効果減衰値(s)
	private float decline_time; public float declineTime
	{
		get { return decline_time; }
		private set { if(value != decline_time) decline_time = value; }
	}

	//効果時間(s)
	private float Active_Time;public float activeTime
	{
		get { return Active_Time; }
		private set { Active_Time = value; }
	}

	//効果時間(s)
	private float timelength; public float time { 
		get { return timelength; }
		set { if (value != timelength) timelength = value; }
	}

	//効果使用済か
	private bool IsUsed; public bool isUsed {
		get { return IsUsed; }
		set { if (value != IsUsed) IsUsed = value; }
	}

	//使用中か
	public bool isActive {
		get {
			// Example: a used item with time 0.5 is active; a used item with time 0, or any unused
			// item, is not.
			if (isUsed  &&  0 < time) {
				return true;
			} else {
				return false;
			}
		} 
	}

	//初期化
	public CheatItem() {
		type = CHEAT_TYPE.NONE;
		activeTime = 0f;
		time = 0f;
		isUsed = false;
		declineTime = 0f;
	}
	//コピー
	public CheatItem(CheatItem value) {
		type = value.type;
		time = value.time;
		isUsed = value.isUsed;
		declineTime = value.declineTime;
		activeTime = value.activeTime;
	}
	//データ入力
	public CheatItem(CHEAT_TYPE Type, float activetime, float declinetime) {
		type = Type;
		activeTime = activetime;
		time = activetime;
		declineTime = declinetime;
		isUsed = false;
	}
	//アイテム効果リセット
	public void Reset() {
		time = activeTime;
		isUsed = false;
	}

	/// <summary>
	/// Sets time but not activeTime, so a later Reset returns to the previous activeTime.
	/// </summary>
	public void SetStatics(CHEAT_TYPE Type, float value, float declinetime) {
		type = Type;
		time = value;
		declineTime = declinetime;
	}

	public void SetValues(float time, bool itemUsed) {
		this.time = time;
		// Writes the backing field directly, with the same result as the isUsed setter.
		this.IsUsed = itemUsed;
	}

	/// <summary>
	/// Compares type only; time and used state are ignored.
	/// </summary>
	public bool itemEquals(CheatItem item) {
		if (item.type == type) {
			return true;
		}
		return false;
	}
}
