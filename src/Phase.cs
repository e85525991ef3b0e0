/**
	ゲームのフェイズを表す
*/
public enum Phase {
	/// <summary>
	/// PREPARETION is explicitly 0, so an unassigned Phase field reads as PREPARETION.
	/// </summary>
	PREPARETION=0,
	ACTION,
	END,
	NONE
}
