/*
 * Serializable enum choosing an interpolation method: None, Linear or Bez.
 */
using System;

[Serializable]
public enum MegaInterpMethod
{
	None,
	Linear,
	Bez,
}
