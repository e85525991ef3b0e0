/*
 * Fixed enemy presets shared as static instances. The fourth constructor argument is the exact
 * text TryParse.Enemy_TryParse_OnString matches to return one of these objects, so changing it
 * here stops that name from parsing. NONE carries empty strings and is the value that parser
 * returns, and compares against, when no name matches.
 */
using UnityEngine;


public static class Enemies
{
	// Search_Default
	public static readonly EnemyData NONE = new EnemyData (1.0f, 0, EnemyData.AI_TYPE.NONE, string.Empty, EnemyData.SPAWN_TYPE.RANDOM, 0.0f, string.Empty);
	/// <summary>
	/// Every preset except NONE has a distinct name string, so each name resolves to exactly one
	/// instance.
	/// </summary>
	public static readonly EnemyData SEARCH_WEAK = new EnemyData (3.0f, 20, EnemyData.AI_TYPE.SEARCH_DEFAULT, "敵_通常_弱", EnemyData.SPAWN_TYPE.RANDOM, 0.0f, "e_search_weak");
	public static readonly EnemyData SEARCH_MIDDLE = new EnemyData (4.5f, 40, EnemyData.AI_TYPE.SEARCH_DEFAULT, "敵_通常_中", EnemyData.SPAWN_TYPE.RANDOM, 0.0f, "e_search_middle");
	public static readonly EnemyData SEARCH_STRONG = new EnemyData (6.0f, 60, EnemyData.AI_TYPE.SEARCH_DEFAULT, "敵_通常_強", EnemyData.SPAWN_TYPE.RANDOM, 0.0f, "e_search_strong");
	// BreakeObject
	public static readonly EnemyData BREAKER_DEFAULT = new EnemyData (4.0f, 45, EnemyData.AI_TYPE.BREAK_ITEM, "敵_アイテム破壊_中", EnemyData.SPAWN_TYPE.RANDOM, 1.0f, "e_breaker_normal");
	public static readonly EnemyData BREAKER_STRONG = new EnemyData (2.5f, 450, EnemyData.AI_TYPE.BREAK_ITEM, "敵_アイテム破壊_強", EnemyData.SPAWN_TYPE.FAR, 3.0f, "e_breaker_strong");
	// Search_Far
	public static readonly EnemyData SEARCH_FAR = new EnemyData (3.0f, 45, EnemyData.AI_TYPE.SEARCH_ALL, "敵_遠", EnemyData.SPAWN_TYPE.FAR, 0.0f, "e_search_far");
	// Incomer
	public static readonly EnemyData INCOME = new EnemyData (2.0f, 20, EnemyData.AI_TYPE.SEARCH_SINGLE, "敵_一直線", EnemyData.SPAWN_TYPE.FAR, 5.0f, "e_search_single");
}
