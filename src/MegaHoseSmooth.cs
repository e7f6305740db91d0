/*
 * Serializable enum of four hose smoothing modes, from SMOOTHALL to SMOOTHSEGS.
 */
using System;

[Serializable]
public enum MegaHoseSmooth
{
	SMOOTHALL,
	SMOOTHNONE,
	SMOOTHSIDES,
	SMOOTHSEGS,
}
