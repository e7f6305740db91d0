/*
 * Signed condition for disabling after a reverse play or a forward play, or never.
 */
using UnityEngine;

namespace AnimationOrTween
{
public enum DisableCondition
{
	DisableAfterReverse = -1,
	DoNotDisable = 0,
	DisableAfterForward = 1,
}
}
