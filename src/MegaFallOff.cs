/*
 * Serializable enum choosing a falloff shape: Gauss, Linear or Point.
 */
using System;

[Serializable]
public enum MegaFallOff
{
	Gauss,
	Linear,
	Point
}
