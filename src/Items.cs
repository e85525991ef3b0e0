/*
 * Static item catalogue: display names and descriptions keyed by ITEM_TYPE, plus one shared
 * ItemData for each placeable wall and trap. TryParse's item lookups return these same instances,
 * whether they start from a type, a name or a one-letter code. When nothing matches, those lookups
 * hand back Items.NONE and report false.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Both dictionaries hold the same seven keys, NONE included with empty text. An item type added
/// elsewhere needs an entry in each table, and in the ItemData list, to be shown and parsed.
/// </summary>
public static class Items
{
	// ItemDescription
	public static readonly Dictionary<ITEM_TYPE, string> DescriptionStrings = new Dictionary<ITEM_TYPE, string>{
		{ ITEM_TYPE.NONE, string.Empty },
		{ ITEM_TYPE.WALL_NORMAL, "道をふさいで通れなくする。"},
		{ ITEM_TYPE.WALL_STRONG, "道をふさいで通れなくする。より壊れにくい。"},
		{ ITEM_TYPE.WALL_DAMAGE, "道をふさいで通れなくする。壊れる際に時間を減らせる。"},
		{ ITEM_TYPE.TRAP_STOP, "踏んだ先生を中央に寄せ数秒拘束する。先生に壊されない。"},
		{ ITEM_TYPE.TRAP_DAMAGE, "先生が踏んでいる間時間を減らす。一定量踏むと壊れる。"},
		{ ITEM_TYPE.TRAP_SLOW, "踏んでいる先生の動きを遅くする。"},
	};
	// Item_NameTable
	public static readonly Dictionary<ITEM_TYPE, string> NameStrings = new Dictionary<ITEM_TYPE, string>{
		{ ITEM_TYPE.NONE, string.Empty },
		{ ITEM_TYPE.WALL_NORMAL, "壁　ノーマル"},
		{ ITEM_TYPE.WALL_STRONG, "壁　レンガ"},
		{ ITEM_TYPE.WALL_DAMAGE, "壁　スパイク"},
		{ ITEM_TYPE.TRAP_STOP, "罠　粘着シート"},
		{ ITEM_TYPE.TRAP_SLOW, "罠　ヌメヌメ"},
		{ ITEM_TYPE.TRAP_DAMAGE, "罠　画鋲"},
	};

	// ListWallData
	// Wall_Normal
	public static readonly ItemData WALL_NORMAL = new ItemData (ITEM_TYPE.WALL_NORMAL, 60, 0.0f, 1.0f, false, "設置壁_普通", "wall_normal");
	// Wall_Strong
	public static readonly ItemData WALL_STRONG = new ItemData (ITEM_TYPE.WALL_STRONG, 150, 0.0f, 1.0f, false, "設置壁_強化", "wall_strong");
	// Wall_Damage
	public static readonly ItemData WALL_DAMAGE = new ItemData (ITEM_TYPE.WALL_DAMAGE, 40, 5.0f, 1.0f, false, "設置壁_ダメージ", "wall_damage");

	// ListTrapData
	// Trap_Stop
	public static readonly ItemData TRAP_STOP = new ItemData (ITEM_TYPE.TRAP_STOP, 1, 0.0f, 5.0f, false, "罠_停止", "trap_stop");
	// Trap_Damage
	public static readonly ItemData TRAP_DAMAGE = new ItemData (ITEM_TYPE.TRAP_DAMAGE, 115, 0.3f, 1.0f, false, "罠_ダメージ", "trap_damage");
	// Trap_Slow
	public static readonly ItemData TRAP_SLOW = new ItemData (ITEM_TYPE.TRAP_SLOW, 210, 0.0f, 0.15f, false, "罠_低速", "trap_slow");

	//ItemNone
	public static readonly ItemData NONE = new ItemData (ITEM_TYPE.NONE, 100, 0.0f, 1.0f, false, string.Empty, string.Empty);
}
