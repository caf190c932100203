// Stand-in for NGUI's UISprite: a widget showing a named sprite of an atlas.
public class UISprite : UIWidget
{
    public enum Type
    {
        Simple,
        Sliced,
        Tiled,
        Filled,
    }

    public UIAtlas atlas;
    public string spriteName;
    [UnityEngine.SerializeField] private Type mType = Type.Simple;

    public virtual Type type
    {
        get { return mType; }
        set { mType = value; }
    }

    public float fillAmount = 1f;
}
