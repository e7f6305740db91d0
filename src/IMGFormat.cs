/*
 * Serializable enum choosing between the Tga and Jpg image formats.
 */
using System;

[Serializable]
public enum IMGFormat
{
    Tga,
    Jpg
};
