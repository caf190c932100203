// Stand-in for NGUI's NGUIText: text helpers; ParseColor reads an RRGGBB or RRGGBBAA hex colour.
using System.Globalization;
using UnityEngine;

public static class NGUIText
{
    public static Color ParseColor(string text)
    {
        float[] c = { 1f, 1f, 1f, 1f };
        for (int i = 0; i < 4 && i * 2 + 2 <= text.Length; i++)
        {
            c[i] = int.Parse(text.Substring(i * 2, 2), NumberStyles.HexNumber) / 255f;
        }
        return new Color(c[0], c[1], c[2], c[3]);
    }
}
