/// <summary>
/// Each CustomJerseyColor's tint as RRGGBB hex, in the enum's order (the rainbow tile keeps its own art: white).
/// </summary>
public static class CustomJerseyColorStrings
{
    public static readonly string[] colorStrings = { "000000", "FFFFFF", "FFFF00", "FF0000", "00FF00", "0000FF", "800080", "FFFFFF" };
}
