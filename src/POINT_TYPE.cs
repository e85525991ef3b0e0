/// <summary>
/// Kinds of map point; MapColor_UI draws a marker for several of them.
/// </summary>
public enum POINT_TYPE{
	NONE,

	BED,
	TARGET,
	ENTER,

    ATTACHABLEWALL,
    TRAP
};
