/*
 * Serializable enum naming one colour channel: red, green, blue or alpha.
 */
using System;

[Serializable]
public enum MegaChannel
{
	Red,
	Green,
	Blue,
	Alpha
}
