/*
 * Asset listing ad textures; RandomTexture returns any one with equal chance, since integer
 * Random.Range excludes its maximum.
 */
using UnityEngine;

public class BillboardConfig : ScriptableObject
{

    public Texture2D[] textures;

    public bool oneAdAtATime = false;

    public Texture2D RandomTexture
    {
        get
        {
            return textures[Random.Range(0, textures.Length)];
        }
    }

}
