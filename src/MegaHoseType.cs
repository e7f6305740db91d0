/*
 * Serializable enum of three hose shapes: Round, Rectangle and DSection.
 */
using System;

[Serializable]
public enum MegaHoseType
{
	Round,
	Rectangle,
	DSection,
}
