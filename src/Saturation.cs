using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Saturation : MonoBehaviour {

	/// <summary>
	/// Static, so changing it changes the fade time for every Saturation instance.
	/// </summary>
	public static float duration = 0.25f;

	private float _saturationAmount;
	private Renderer _renderer;
	private Material[] _materials;

	/// <summary>
	/// The getter returns the inverted, possibly mid-fade value, so reading it back after setting
	/// 0.3 gives a value heading to 0.7, not 0.3.
	/// </summary>
	public float saturationAmount{
		get{
			return _saturationAmount;
		}
		set {
			// Clamp the value between 0 and 1 before assignment
			value = Mathf.Clamp(value, 0, 1);
			// Invert the value to match the desired saturation amount
			value = 1 - value;
			
			// Stop any currently running animation before starting a new one
			StopCoroutine("AnimateSaturation");
			// Start the saturation animation
			StartCoroutine("AnimateSaturation", value);
		}
	}
	
	public Material[] saturationMaterial {
		get {
			return _materials;
		}
		set {
			// Store a reference to the current material
			_materials = value;
		}
	}
	
	public Renderer objRenderer {
		get {
			return _renderer;
		}
		set {
			// Store a reference to the current renderer
			_renderer = value;
		}
	}
	
	void Awake(){
	}
	
	IEnumerator AnimateSaturation(float targetSaturation) {
		// When did the animation begin?
		float startTime = Time.realtimeSinceStartup;
			
		while(true) {
			// How far along are we in the saturation animation?
			float percentage = (Time.realtimeSinceStartup - startTime) / duration;
			// Animate to the new inverted saturation from the old saturation over time
			float animatedSaturation = Mathf.Lerp(saturationAmount, targetSaturation, percentage);
			
			
			// Assign the interpolated saturation value to the material
			foreach(Material material in _materials){
				material.SetFloat("_Saturation", animatedSaturation);
			}
			
			// Written every frame so an interrupted fade resumes from the level actually shown.
			_saturationAmount = animatedSaturation;
			
			// Exit the animation if we've reached the target duration
			if(percentage >= 1) break;
			
			yield return null;
		}
	}
}
