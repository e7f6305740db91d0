/*
 * Serializable enum of paint operations: add, subtract, set or multiply.
 */
using System;

[Serializable]
public enum MegaPaintMode
{
	Add,
	Subtract,
	Set,
	Multiply
}
