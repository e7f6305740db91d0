/*
 * Serializable enum choosing a volume shape: Box or Sphere.
 */
using System;

[Serializable]
public enum MegaVolumeType
{
	Box,
	Sphere
}
