/*
 * Stores one object's lightmap index, scale-offset and far texture as Inspector-editable component
 * fields.
 */
using UnityEngine;

public class LightmapParams : MonoBehaviour
{

    public int lightmapIndex;

    public Vector4 lightmapScaleOffset;

    public Texture2D lightmapFar;

}
