/*
 * Holds the text tags of line-based data formats and a few fixed stage settings. Tags ending in
 * ':' or '=' prefix a value on the same line. Each END tag closes a block opened by its matching
 * tag, so changing any string changes which lines of such data are recognised. SystemData adds
 * per-group stage lengths and a table of time multipliers looked up by a count.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConstStr_Stage
{
	public const string STAGE_NAME = "ステージ名=";
	public const string TIME_PREPARE = "準備:";
	public const string TIME_ACTION = "アクション:";
	public const string MAP = "マップ";
	public const string WALL = "壁";
	public const string ENEMY = "敵";
	public const string ATTACHABLEWALL = "設置壁";
	public const string REWARD = "報酬:";
	public const string END_STAGE = "ステージend";
	public const string END_MAP = "マップend";
	public const string END_WALL = "壁end";
	public const string END_ENEMY = "敵end";
	public const string END_ATTACHABLEWALL = "設置壁end";
	public const string END_REWARD = "報酬end";
}

public class ConstStr_Character
{
	public const string NAME = "名前:";
	public const string UNLOCK = "アンロック:";
	public const string ITEM = "所持:";
	public const string NUMBER = "番号:";
	public const string END_CHARACTER = "キャラクターend";
}

public class ConstStr_TempData
{
	public const string STAGE = "ステージ:";
	public const string TIME_PREPARE = "準備時間:";
	public const string TIME_ACTION = "制限時間:";
	public const string PHASE = "フェーズ:";
	public const string CHEAT = "チート使用:";

	public const string BEGIN_CHARACTER_LIST = "使用キャラ:";
	/// <summary>
	/// Same text as ConstStr_Character.NAME, so a line with this prefix can only be told apart by
	/// the block it sits in.
	/// </summary>
	public const string CHARACTER_NAME = "名前:";
	public const string END_CHARACTER_LIST = "使用キャラEND:";

	public const string BEGIN_ITEM = "アイテム:";
	public const string END_ITEM = "アイテムEND:";

	public const string BEGIN_ENEMY = "敵:";
	public const string ENEMY_LOCATE = "位置:";
	public const string ENEMY_GOAL_TYPE = "目標種:";
	public const string ENEMY_GOAL_LOCATE = "目標位置:";
	public const string ENEMY_STATS = "状態:";
	public const string ENEMY_TYPE = "種類:";
	public const string BEGIN_TARGET = "訪問リスト:";
	public const string END_TARGET = "訪問リストEND:";
	public const string END_ENEMY = "敵END:";

	public const string PLAYER_LOCATION = "隠れ場所:";
	public const string END_ROOT = "END";
}

public class SystemData
{
	public const int STAGE_LENGTH_TTR = 4;
	public const int STAGE_LENGTH_STD = 16;
	public const int STAGE_LENGTH_ADV = 4;
	/// <summary>
	/// Index 0 belongs to count 1 and index 1 to count 2; adding entries extends the range of
	/// counts that get a multiplier.
	/// </summary>
	private static List<float> TIME_MLTIPLEX = new List<float>(){
		1.0f,
		1.5f,
	};

	/// <summary>
	/// Gets the time multiplex.(if out of range return 1.0f)
	/// </summary>
	/// <returns>The time multiplex.</returns>
	/// <param name="count">Count.</param>
	internal static float Get_TimeMultiPlex(int count) {
		// count is one-based: count 2 reads index 1 and gives 1.5, while 0, negative values or 3
		// fall through to 1.0.
		if (count - 1 < TIME_MLTIPLEX.Count && count > 0) {
			return TIME_MLTIPLEX [count - 1];
		} else {
			return 1.0f;
		}
	}
}
