/*
 * Serializable enum choosing an integrator: Euler, Verlet, time-corrected Verlet or MidPoint.
 */
using System;

[Serializable]
public enum MegaIntegrator
{
	Euler,
	Verlet,
	VerletTimeCorrected,
	MidPoint,
}
