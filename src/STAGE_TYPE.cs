/// <summary>
/// Stage categories: none, tutorial, standard and advanced.
/// </summary>
public enum STAGE_TYPE{
	NONE,
	TUTORIAL,
	STANDARD,
	ADVANCED,
};
