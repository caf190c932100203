/*
 * Swaps the global ambient light colour for this component's colour on Start, and can restore the
 * saved colour on destroy, in the editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AmbientLightSetter : MonoBehaviour {

    public Color ambientLight = Color.gray;

    public bool changeOnStart = true;
    public bool changeBackOnDestroy = true;

    private Color originalLight;
    public Color OriginalLight
    {
        get
        {
            return originalLight;
        }
    }


    // Use this for initialization
    void Start ()
    {
        // Saved even when changeOnStart is false, so OnDestroy restores whatever colour was set
        // before this started.
        originalLight = RenderSettings.ambientLight;
        if (changeOnStart)
        {
            RenderSettings.ambientLight = ambientLight;
        }
	}
    private void OnDestroy()
    {
        if (changeBackOnDestroy)
        {
            RenderSettings.ambientLight = originalLight;
        }
    }
}
