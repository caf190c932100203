using UnityEngine;

/// <summary>
/// Disables this object's renderer at start unless hideOnPlay is cleared.
/// </summary>
public class HideOnPlay : MonoBehaviour 
{
	public bool hideOnPlay = true;
	
	void Start () {
		if(hideOnPlay)
		{
			GetComponent<Renderer>().enabled = false;
		}
	}
}
