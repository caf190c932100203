using UnityEngine;

/// <summary>
/// A running tutorial: its name and the collider of the object it points at (set by whoever it describes).
/// </summary>
public class Tutorial
{
	public string name;
	public Collider target;
}
