/*
 * Serializable enum of rubber kinds: Custom, SoftRubber, HardRubber, Jelly and SoftLatex.
 */
using System;

[Serializable]
public enum MegaRubberType
{
	Custom,
	SoftRubber,
	HardRubber,
	Jelly,
	SoftLatex
}
