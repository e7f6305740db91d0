/*
 * Defines a signed play direction: Reverse is -1, Toggle 0 and Forward 1.
 */
using UnityEngine;

namespace AnimationOrTween
{
public enum Direction
{
	Reverse = -1,
	Toggle	= 0,
	Forward = 1,
}
}
