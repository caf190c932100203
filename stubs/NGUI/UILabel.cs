// Stand-in for NGUI's UILabel: a widget showing a text.
public class UILabel : UIWidget
{
    [UnityEngine.SerializeField] private string mText = string.Empty;

    public string text
    {
        get { return mText; }
        set { mText = value ?? string.Empty; }
    }

    public string processedText
    {
        get { return mText; }
    }
}
