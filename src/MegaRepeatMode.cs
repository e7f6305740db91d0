/*
 * Serializable enum of repeat modes: Loop, Clamp or PingPong.
 */
using System;

[Serializable]
public enum MegaRepeatMode
{
	Loop,
	Clamp,
	PingPong
}
