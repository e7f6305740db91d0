/*
 * Serializable enum of job kinds: modifier work, and face or vertex normals and tangents.
 */
using System;

[Serializable]
public enum MegaJobType
{
	Modifier,
	FaceNormalCalc,
	VertexNormalCalc,
	FaceTangentCalc,
	VertexTangentCalc,
}
