/*
 * Ways to cross an off-mesh link: teleport, normal speed, parabola or curve.
 */
using UnityEngine;

public enum OffMeshLinkMoveMethod{
	Teleport,
	NormalSpeed,
	Parabola,
	Curve,
}
