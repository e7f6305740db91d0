/*
 * Two-value option: do nothing, or enable the object and then play.
 */
using UnityEngine;

namespace AnimationOrTween
{
public enum EnableCondition
{
	DoNothing			= 0,
	EnableThenPlay		= 1,
}
}
