/*
 * Serializable enum choosing the effect axis: X, Y, or both as XY.
 */
using System;

[Serializable]
public enum MegaEffectAxis
{
	X,
	Y,
	XY
}
