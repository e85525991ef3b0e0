/*
 * Shared limits, plus a (-1,-1,-1) vector returned from one cached static field.
 */
using UnityEngine;

public static class Const
{
	public const int MAX_CHARACTERS = 2;
	public const int MAX_CHEATITEM = 99;
	private static Vector3 Null_Vector = new Vector3(-1.0f, -1.0f, -1.0f);
	public static Vector3 NULL_VECTOR { get { return Null_Vector; } }

}
