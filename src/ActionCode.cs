/*
 * Declares two enums naming game action kinds and bird event kinds.
 */
using UnityEngine;

public enum EM_ACTYPE
{
	ADRemove,
	MissMissle,
	ScoreAdd,
	XpCount,
	HitBomb,
	LifeCount,
	FeatherAdd,
	NextLifeLine,
	BirdFly,
	GameStart,
    ForceBirdAnim,
}

public enum EM_birdEvent
{
	gofly,
	behit,
	bemiss,
}
