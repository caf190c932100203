/*
 * Looks up shadows by name, ignoring case, using names and shadows as parallel arrays in which
 * names[i] pairs with shadows[i].
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BlobShadowCollection : MonoBehaviour {
	
	public string[] names;
	public BlobShadow[] shadows;

	public BlobShadowCollection (){}
	public bool ContainsName(string givenName){
		for(int i = 0; i < names.Length; i++){
			if(names[i].ToLower() == givenName.ToLower()){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The first matching name wins, and null is returned when no name matches.
	/// </summary>
	public BlobShadow GetShadow(string givenName){
		for(int i = 0; i < names.Length; i++){
				if(names[i].ToLower() == givenName.ToLower()){
					return shadows[i];
				}
			}
			return null;
	}
}
