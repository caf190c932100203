/*
 * Shorts item whose Apply only stores the mannequin's shorts renderer on the item.
 */
using UnityEngine;
[System.Serializable]
public class ShortsObject : CustomObject {

	private SkinnedMeshRenderer _renderer;

	public ShortsObject()
	{

	}

	public ShortsObject(string n) : base(n)
	{

	}

	public override void Apply(Mannequin mannequin)
	{
		_renderer = mannequin.shortsRenderer;

	}
}
