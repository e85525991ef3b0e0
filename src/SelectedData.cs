/*
 * Static state for the current play: the chosen stage and map, the characters in each slot, the
 * selected cheat and its count, and the play and clear counters. The fields are static, so they
 * keep their values across scene loads for as long as the game runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelectedData : MonoBehaviour
{
	internal static StageData Stage = new StageData(STAGE_TYPE.TUTORIAL, 1);

	internal static MAP.Map map = null;

	internal static List<CHARACTER.CharacterData> Characters = new List<CHARACTER.CharacterData>();
	internal static int ActiveCount = 0;

	internal static CHEAT_TYPE CheatType = CHEAT_TYPE.TIMER;
	internal static int CheatCount = 0;


	public static bool TempData_Delete = false;

	public static bool reviewIsDenied = false;

	private static int ClearedCount = 0;
	public static int clearedCount{ get { return ClearedCount; } }
	private static int PlayedCount = 0;
	public static int playedCount{ get { return PlayedCount; } }

	public static void Reset_ClearedCount(){ ClearedCount = 0; }
	public static void Plus_ClearedCount(){ ClearedCount ++; }
	public static void Reset_playedCount(){ PlayedCount = 0; }
	public static void Plus_playedCount(){ PlayedCount ++; }

	public static int IndexOf_Chara(string CharacterName)
	{
		if (Characters == null) {
			return -1;
		}
		for (int i = 0; Characters.Count > i; i++) {
			if (CharacterName == Characters[i].Name) {
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Matches when the given name starts with a stored name, unlike IndexOf_Chara's exact match;
	/// the first such slot wins.
	/// </summary>
	public static CHARACTER.CharacterData Get_Chara(string CharacterName)
	{
		if (Characters == null) {
			return null;
		}
		for (int i = 0; Characters.Count > i; i++) {
			if (CharacterName.StartsWith(Characters [i].Name)) {
				return Characters [i];
			}
		}
		return null;
	}

	public static bool Set_Chara(CHARACTER.CharacterData data, int position) {
		int i = IndexOf_Chara (data.Name);
		// Rejects a character that is already listed and any position outside 0..ActiveCount-1. A
		// position past the end of the list appends instead, so with an empty list and ActiveCount
		// 2, position 1 lands at index 0.
		if (0 <= i || ActiveCount <= position || -1 >= position) {
			return false;
		}
		if (Characters.Count > position) {
			Characters [position] = data;
		}
		else {
			Characters.Add (data);
		}
		return true;
	}

	internal static void Set_Map_toNull() {
		map = null;
	}
}
