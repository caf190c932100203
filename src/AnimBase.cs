using System;
using UnityEngine;

/// <summary>
/// One named clip of an Anim3D, with the volume of its sound.
/// </summary>
[Serializable]
public class AnimBase
{
	public string _Name;
	public AnimationClip _Clip;
	public float _Volume = 1f;
}
