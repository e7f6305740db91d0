/*
 * Serializable enum selecting the affected axes: one axis, a pair, all three, or none.
 */
using System;

[Serializable]
public enum MegaAffect
{
	X,
	Y,
	Z,
	XY,
	XZ,
	YZ,
	XYZ,
	None
}
