/*
 * Serializable enum of mesh shape kinds: Fill, Tube, Box and Ribbon.
 */
using System;

[Serializable]
public enum MeshShapeType
{
	Fill,
	Tube,
	Box,
	Ribbon
}
