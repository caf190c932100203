using UnityEngine;

/// <summary>
/// The locker room's model: the articles it wears and the renderers they are drawn with.
/// </summary>
public class Mannequin : MonoBehaviour
{
    public Shirt shirt;
    public Shorts shorts;
    public Shoes shoes;
    public SkinnedMeshRenderer shirtRenderer;
    public SkinnedMeshRenderer shortsRenderer;
}
