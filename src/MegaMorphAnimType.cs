/*
 * Serializable enum choosing Bezier or Hermite curves for morph animation.
 */
using System;

[Serializable]
public enum MegaMorphAnimType
{
	Bezier,
	Hermite
}
