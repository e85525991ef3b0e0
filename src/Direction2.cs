/*
 * Two horizontal directions, LEFT and RIGHT, with LEFT as the default.
 */
using UnityEngine;

public enum Direction2{
	LEFT,
	RIGHT,
}
