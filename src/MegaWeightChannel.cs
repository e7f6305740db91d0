/*
 * Serializable enum choosing a colour channel for weights, or None.
 */
using System;

[Serializable]
public enum MegaWeightChannel
{
	Red,
	Green,
	Blue,
	Alpha,
    None
}
