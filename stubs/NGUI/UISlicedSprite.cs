// Stand-in for NGUI 2.x's UISlicedSprite: a sprite drawn sliced.
public class UISlicedSprite : UISprite
{
    public override Type type
    {
        get { return Type.Sliced; }
    }
}
