using UnityEngine;

/// <summary>
/// Tiled sprite -- a sliced sprite that always reports the tiled type.
/// </summary>

[ExecuteInEditMode]
public class UITiledSprite : UISlicedSprite
{
    /// <summary>
    /// Reports Tiled on every read, whatever the base class would give.
    /// </summary>
    public override Type type { get { return Type.Tiled; } }
}
