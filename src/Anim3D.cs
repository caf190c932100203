using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays its named clips on the object's Animation and reports each one's end through OnAnimDone (to its panel).
/// A name it has no clip for ends at once.
/// </summary>
public class Anim3D : MonoBehaviour
{
	public List<AnimBase> _Anims = new List<AnimBase>();
	public string _DefaultAnim;

	public event Action<Anim3D, string> OnAnimDone;

	private Animation mAnimation;
	private string mPlaying;

	private Animation pAnimation
	{
		get
		{
			if (mAnimation == null)
			{
				mAnimation = GetComponent<Animation>() ?? gameObject.AddComponent<Animation>();
				foreach (AnimBase anim in _Anims)
				{
					if (anim._Clip != null)
					{
						mAnimation.AddClip(anim._Clip, anim._Name);
					}
				}
			}
			return mAnimation;
		}
	}

	public void Play(string inName)
	{
		mPlaying = inName;
		if (!pAnimation.Play(inName))
		{
			LateUpdate();
		}
	}

	public void PlayDefaultAnim()
	{
		Play(_DefaultAnim);
	}

	void LateUpdate()
	{
		if (mPlaying != null && !pAnimation.IsPlaying(mPlaying))
		{
			string done = mPlaying;
			mPlaying = null;
			if (OnAnimDone != null)
			{
				OnAnimDone(this, done);
			}
		}
	}

	/// <summary>Stops the named clip and sets it back to its start, without reporting its end.</summary>
	public void StopAndResetToBeginning(string inName)
	{
		pAnimation.Stop(inName);
		if (mPlaying == inName)
		{
			mPlaying = null;
		}
	}

	/// <summary>Whether the named clip plays now.</summary>
	public bool IsPlaying(string inName)
	{
		return mPlaying == inName;
	}
}
