/*
 * Serializable data that pairs an ID with skin and eye textures and holds a list of skin and eye
 * material sets, each keyed by a SkinType.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PlayerType {

	public string _ID;
	public Texture _SkinTexture = null;
	public Texture _EyeTexture = null;
	
	[System.Serializable]
	public class SkinMaterialSet
	{
	
		public SkinType _SkinType;
		public Material _SkinMaterial = null;
		public Material _EyeMaterial = null;
	
	}
	
	public List <SkinMaterialSet> _SkinMaterialsSet = null;

}
