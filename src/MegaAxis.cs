/*
 * Serializable enum naming a single axis: X, Y or Z.
 */
using System;

[Serializable]
public enum MegaAxis
{
	X,
	Y,
	Z
}
