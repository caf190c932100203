/*
 * ScriptableObject asset that stores an array of Vector3 values.
 */
using UnityEngine;

public class SObject : ScriptableObject {

	public Vector3[] transforms;
}
