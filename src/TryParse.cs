using UnityEngine;


/// <summary>
/// String and char parsers for the enums and presets. Each one strips "\r" first, so lines from
/// files with CRLF endings still match. Every failure reports the NONE value along with false.
/// </summary>
public static class TryParse {
	/// <summary> rewardtypeType が 有効かどうかを判定する。 </summary>
	/// <param name="str">string型 比較用文字列</param>
	/// <param name="result">rewardtype型 判定結果のrewardtype 判定失敗時 noneを返す。</param>
	public static bool REWARD_TYPE_TryParse(string str, out REWARD_TYPE result) {
		// Matching is exact and case-sensitive after removing "\r". Surrounding spaces cause a
		// failure.
		str = str.Replace ("\r", string.Empty);
		if (str.Equals ("CHEAT")) {
			result = REWARD_TYPE.CHEAT;
		} else if (str.Equals ("CHARACTER")) {
			result = REWARD_TYPE.CHARACTER;
		} else {
			result = REWARD_TYPE.NONE;
		}
		if (result == REWARD_TYPE.NONE) {
			return false;
		}
		return true;
	}

	/// <summary> STAGE_TYPE が 有効かどうかを判定する。 </summary>
	/// <param name="str">string型 比較用文字列</param>
	/// <param name="result">STAGE_TYPE型 判定結果のSTAGE_TYPE 判定失敗時 noneを返す。</param>
	public static bool STAGE_TYPE_TryParse(string str, out STAGE_TYPE result) {
		str = str.Replace ("\r", string.Empty);
		if (str.Equals ("TUTORIAL")) {
			result = STAGE_TYPE.TUTORIAL;
		} else if (str.Equals ("STANDARD")) {
			result = STAGE_TYPE.STANDARD;
		} else if (str.Equals ("ADVANCED")) {
			result = STAGE_TYPE.ADVANCED;
		} else {
			result = STAGE_TYPE.NONE;
		}
		if (result == STAGE_TYPE.NONE) {
			return false;
		}
		return true;
	}

	/// <summary> Phaseが 有効かどうかを判定する。 </summary>
	/// <param name="str">string型 比較用文字列</param>
	/// <param name="result">Phase型 判定結果のPhase 判定失敗時 noneを返す。</param>
	public static bool PHASE_TryParse(string str, out Phase result) {
		str = str.Replace ("\r", string.Empty);
		// The accepted spelling is "PREPARETION", matching the enum member, so the saved text must
		// use it too.
		if (str.Equals ("PREPARETION")) {
			result = Phase.PREPARETION;
		} else if (str.Equals ("ACTION")) {
			result = Phase.ACTION;
		} else if (str.Equals ("END")) {
			result = Phase.END;
		} else {
			result = Phase.NONE;
		}
		if (result == Phase.NONE) {
			return false;
		}
		return true;
	}

	/// <summary> CHEAT_TYPE が 有効かどうかを判定する。 </summary>
	/// <param name="str">string型 比較用文字列</param>
	/// <param name="result">CHEAT_TYPE型 判定結果のCHEAT_TYPE 判定失敗時 noneを返す。</param>
	public static bool CHEAT_TYPE_TryParse(string str, out CHEAT_TYPE result) {
		str = str.Replace ("\r", string.Empty);
		if (str.Equals ("TIMER")) {
			result = CHEAT_TYPE.TIMER;
		} else if (str.Equals ("RESPAWN")) {
			result = CHEAT_TYPE.RESPAWN;
		} else {
			result = CHEAT_TYPE.NONE;
		}
		if (result == CHEAT_TYPE.NONE) {
			return false;
		}
		return true;
	}

	/// <summary> チートアイテムデータ が 有効かどうかを判定する。 </summary>
	/// <param name="str">string型 比較用文字列</param>
	/// <param name="result">CheatItem型 判定結果のチートアイテムデータ 判定失敗時 CheatClass.noneを返す。</param>
	public static bool CheatItem_TryParse_OnString(string str, out CheatItem result) {
		// This always builds a new CheatItem, so callers get an independent instance.
		str = str.Replace ("\r", string.Empty);
		if (str.Equals ("TIMER")) {
			result = new CheatItem(CheatClass.TIMER);
		} else if (str.Equals ("RESPAWN")) {
			result = new CheatItem(CheatClass.RESPAWN);
		} else {
			result = new CheatItem(CheatClass.NONE);
		}
		if (result.itemEquals(CheatClass.NONE)) {
			return false;
		}
		return true;
	}

	/// <summary> チートアイテムデータ が 有効かどうかを判定する。 </summary>
	/// <param name="type">CHEAT_TYPE型 比較用文字列</param>
	/// <param name="result">CheatItem型 判定結果のチートアイテムデータ 判定失敗時 CheatClass.noneを返す。</param>
	public static bool CheatItem_TryParse_OnType(CHEAT_TYPE type, out CheatItem result) {
		// Any value other than TIMER or RESPAWN, NONE included, yields false.
		switch (type) {
		case CHEAT_TYPE.TIMER:
			result = new CheatItem(CheatClass.TIMER);
			break;
		case CHEAT_TYPE.RESPAWN:
			result = new CheatItem(CheatClass.RESPAWN);
			break;
		default:
			result = new CheatItem(CheatClass.NONE);
			break;
		}
		if (result.itemEquals(CheatClass.NONE)) {
			return false;
		}
		return true;
	}

	/// <summary> ITEM_TYPE が 有効かどうかを判定する。 </summary>
	/// <param name="str">string型 比較用文字列</param>
	/// <param name="result">ITEM_TYPE型 判定結果のITEM_TYPE 判定失敗時 noneを返す。</param>
	public static bool ITEM_TYPE_TryParse(string str, out ITEM_TYPE result) {
		str = str.Replace ("\r", string.Empty);
		if (str.Equals ("TRAP_DAMAGE")) {
			result = ITEM_TYPE.TRAP_DAMAGE;
		} else if (str.Equals ("TRAP_SLOW")) {
			result = ITEM_TYPE.TRAP_SLOW;
		} else if (str.Equals ("TRAP_STOP")) {
			result = ITEM_TYPE.TRAP_STOP;
		} else if (str.Equals ("WALL_DAMAGE")) {
			result = ITEM_TYPE.WALL_DAMAGE;
		} else if (str.Equals ("WALL_NORMAL")) {
			result = ITEM_TYPE.WALL_NORMAL;
		} else if (str.Equals ("WALL_STRONG")) {
			result = ITEM_TYPE.WALL_STRONG;
		} else {
			result = ITEM_TYPE.NONE;
		}
		if (result == ITEM_TYPE.NONE) {
			return false;
		}
		return true;
	}

	/// <summary> アイテムデータ が 有効かどうかを判定する。 </summary>
	/// <param name="Char">char型 比較用文字</param>
	/// <param name="result">ItemData型 判定結果の アイテムデータ 判定失敗時 Items.NONEを返す。</param>
	public static bool Item_TryParse_OnChar(char Char, out ItemData result) {
		// Single-letter codes used in map text. Each letter maps to one item preset, and any other
		// character is treated as no item.
		if (Char == 'D') {
			result = Items.TRAP_DAMAGE;
		} else if (Char == 'L') {
			result = Items.TRAP_SLOW;
		} else if (Char == 'S') {
			result = Items.TRAP_STOP;
		} else if (Char == 'P') {
			result = Items.WALL_DAMAGE;
		} else if (Char == 'W') {
			result = Items.WALL_NORMAL;
		} else if (Char == 'R') {
			result = Items.WALL_STRONG;
		} else {
			result = Items.NONE;
		}
		// This is a reference comparison against the Items.NONE instance.
		if (Items.NONE == result) {
			return false;
		}
		return true;
	}

	/// <summary> アイテムデータ が 有効かどうかを判定する。 </summary>
	/// <param name="type">ITEM_TYPE型 比較用 アイテムタイプ</param>
	/// <param name="result">ItemData型 判定結果の アイテムデータ 判定失敗時 Items.NONEを返す。</param>
	public static bool Item_TryParse_OnType(ITEM_TYPE type, out ItemData result) {
		switch (type) {
		case ITEM_TYPE.TRAP_DAMAGE:
			result = Items.TRAP_DAMAGE;
			break;
		case ITEM_TYPE.TRAP_SLOW:
			result = Items.TRAP_SLOW;
			break;
		case ITEM_TYPE.TRAP_STOP:
			result = Items.TRAP_STOP;
			break;
		case ITEM_TYPE.WALL_DAMAGE:
			result = Items.WALL_DAMAGE;
			break;
		case ITEM_TYPE.WALL_NORMAL:
			result = Items.WALL_NORMAL;
			break;
		case ITEM_TYPE.WALL_STRONG:
			result = Items.WALL_STRONG;
			break;
		default:
			result = Items.NONE;
			break;
		}
		if (Items.NONE != result) {
			return true;
		}
		return false;
	}

	/// <summary> アイテムデータ が 有効かどうかを判定する。 </summary>
	/// <param name="str">string型 比較用 アイテムデータ文字列</param>
	/// <param name="result">ItemData型 判定結果の アイテムデータ 判定失敗時 Items.NONEを返す。</param>
	public static bool Item_TryParse_OnString(string str, out ItemData result) {
		str = str.Replace ("\r", string.Empty);
		if (str.Equals ("TRAP_DAMAGE")) {
			result = Items.TRAP_DAMAGE;
		} else if (str.Equals ("TRAP_SLOW")) {
			result = Items.TRAP_SLOW;
		} else if (str.Equals ("TRAP_STOP")) {
			result = Items.TRAP_STOP;
		} else if (str.Equals ("WALL_DAMAGE")) {
			result = Items.WALL_DAMAGE;
		} else if (str.Equals ("WALL_NORMAL")) {
			result = Items.WALL_NORMAL;
		} else if (str.Equals ("WALL_STRONG")) {
			result = Items.WALL_STRONG;
		} else {
			result = Items.NONE;
		}
		if (Items.NONE == result) {
			return false;
		}
		return true;
	}

	/// <summary> 敵データ が 有効かどうかを判定する。 </summary>
	/// <param name="str">string型 比較用敵データ文字列</param>
	/// <param name="result">EnemyData型 判定結果の 敵データ 判定失敗時 Enemies.NONEを返す。</param>
	public static bool Enemy_TryParse_OnString(string str, out EnemyData result) {
		str = str.Replace ("\r", string.Empty);
		// Keys are the Japanese preset names that the Enemies table holds as the fourth
		// constructor argument.
		if (str.Equals ("敵_通常_弱")) {
			result = Enemies.SEARCH_WEAK;
		} else if (str.Equals ("敵_通常_中")) {
			result = Enemies.SEARCH_MIDDLE;
		} else if (str.Equals ("敵_通常_強")) {
			result = Enemies.SEARCH_STRONG;
		} else if (str.Equals ("敵_アイテム破壊_中")) {
			result = Enemies.BREAKER_DEFAULT;
		} else if (str.Equals ("敵_アイテム破壊_強")) {
			result = Enemies.BREAKER_STRONG;
		} else if (str.Equals ("敵_遠")) {
			result = Enemies.SEARCH_FAR;
		} else if (str.Equals ("敵_一直線")) {
			result = Enemies.INCOME;
		} else {
			result = Enemies.NONE;
		}
		if (Enemies.NONE == result) {
			return false;
		}
		return true;
	}

}
