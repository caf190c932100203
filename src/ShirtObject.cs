/*
 * Shirt item whose Apply only stores the mannequin's shirt renderer on the item.
 */
using UnityEngine;
[System.Serializable]
public class ShirtObject : CustomObject {
	private SkinnedMeshRenderer _renderer;

	public ShirtObject()
	{

	}


	public ShirtObject(string n) : base(n)
	{

	}

	public override void Apply(Mannequin mannequin)
	{
		_renderer = mannequin.shirtRenderer;
	}

}
