/*
 * Serializable enum choosing a shape easing curve: Linear or Sine.
 */
using System;

[Serializable]
public enum MegaShapeEase
{
	Linear,
	Sine
}
