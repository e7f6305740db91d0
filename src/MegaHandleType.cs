/*
 * Serializable enum with two handle kinds: Position and Free.
 */
using System;

[Serializable]
public enum MegaHandleType
{
	Position,
	Free
}
