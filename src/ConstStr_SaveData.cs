/*
 * String constants for save-data text: colon-ended labels for stage name, cleared position and
 * character, cheat items, unlocked characters, play and clear counts and used code, plus end
 * markers for a detail, a stage and the whole data.
 */
using UnityEngine;

public static class ConstStr_SaveData{

	public const string TEXT_BEGIN_STAGE = 	"ステージ名:";
	public const string TEXT_CLEARED_POS = 	"クリア座標:";
	public const string TEXT_CLEARED_CHARA = "クリアキャラ:";

	public const string TEXT_END_DETAIL = 	"end";
	public const string TEXT_END_STAGE = 	"ステージend";
	public const string TEXT_END_ROOT = 	"セーブデータend";

	public const string TEXT_HAVING_CHEAT = 	 "チートアイテム:";
	public const string TEXT_UNLOCKED_CHARACTER = "アンロックキャラ:";

	public const string TEXT_PLAYED = "プレイ回数:";
	public const string TEXT_CLEARED = "クリア回数:";

	public const string TEXT_BEGIN_CODE = "使用コード:";
}
