/*
 * Serializable enum choosing whether to alter the offset, the scale, or both.
 */
using System;

[Serializable]
public enum MegaAlter
{
	Offset,
	Scale,
	Both,
}
