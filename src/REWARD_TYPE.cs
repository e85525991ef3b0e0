/// <summary>
/// Reward kinds: none, a cheat item or a character.
/// </summary>
public enum REWARD_TYPE{
	NONE,
	CHEAT,
	CHARACTER,
};
