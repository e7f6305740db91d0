/*
 * Serializable struct grouping a MegaBox3, an offset, a MegaModifiers and a GameObject.
 */
using System;
using UnityEngine;

[Serializable]
public struct MegaModContext
{
    public MegaBox3 bbox;
    public Vector3 Offset;
    public MegaModifiers mod;
	public GameObject go;
}
