/// <summary>
/// Kinds of cheat item, with NONE as the first and default value.
/// </summary>
public enum CHEAT_TYPE{
	NONE,
	TIMER,
	RESPAWN,
};
