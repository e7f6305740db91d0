/*
 * Serializable enum listing three deform methods: Old, RayCast and NearPoint.
 */
using System;

[Serializable]
public enum MegaDeformType
{
    Old,
    RayCast,
    NearPoint
}
