using System;

/// <summary>
/// Serialized by value: Normals 0, Vertices 1, Average 2.
/// </summary>
[Serializable]
public enum MegaNormType
{
    Normals,    //-- Use the actual normals
    Vertices,   //-- Use the vertices
    Average     //-- Averages normals and vertices
}
