using UnityEngine;

/// <summary>
/// A component with empty Start and Update methods, holding no fields.
/// </summary>
public class SObj : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
