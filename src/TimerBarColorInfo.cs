/*
 * Serializable settings pairing a color with a from/to time span and a clock-sound flag.
 */
using System;
using UnityEngine;

[Serializable]
public class TimerBarColorInfo
{
	public Color _Color;
	public float _FromTime;
	public float _ToTime;
	public bool _PlayClockSfx;
}
