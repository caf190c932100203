/*
 * Holds a single inspector flag, disableOnAwake, which defaults to true.
 */
using UnityEngine;

public class RendererControlOptions : BaseBehaviour {
	public bool disableOnAwake = true;
}
