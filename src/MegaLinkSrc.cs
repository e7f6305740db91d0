/*
 * Serializable enum of ten transform-based sources, such as position, rotation, scale and angle.
 */
using System;

[Serializable]
public enum MegaLinkSrc
{
	Position,
	LocalPosition,
	Rotation,
	LocalRotation,
	Scale,
	DotRotation,
	Angle,
	RotationXY,
	RotationXZ,
	RotationYZ,
}
