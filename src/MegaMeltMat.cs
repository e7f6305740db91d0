/*
 * Serializable enum of melt materials: Ice, Glass, Jelly, Plastic or Custom.
 */
using System;

[Serializable]
public enum MegaMeltMat
{
	Ice,
	Glass,
	Jelly,
	Plastic,
	Custom
}
