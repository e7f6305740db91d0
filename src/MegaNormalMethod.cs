/*
 * Serializable enum naming two normal methods: Unity and Mega.
 */
using System;

[Serializable]
public enum MegaNormalMethod
{
	Unity,
	Mega
};
