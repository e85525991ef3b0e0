/// <summary>
/// Item kinds and item types numbered in hundreds per kind: walls 1xx, traps 2xx.
/// </summary>
public enum ITEM_SPICES{
	NONE,
	WALL,
	TRAP,
};

public enum ITEM_TYPE{
	NONE = 0,

	WALL_NORMAL = 100,
	WALL_STRONG,
	WALL_DAMAGE,

    TRAP_STOP = 200,
	TRAP_DAMAGE,
	TRAP_SLOW,
};
