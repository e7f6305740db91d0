/*
 * Serializable enum for blending animation either by replacing or by adding.
 */
using System;

[Serializable]
public enum MegaBlendAnimMode
{
	Replace,
	Additive,
}
