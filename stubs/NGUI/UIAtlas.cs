// Stand-in for NGUI's UIAtlas: the list of sprites an atlas holds (blank art: names only).
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    public UISpriteData GetSprite(string name)
    {
        return spriteList.Find(s => s.name == name);
    }
}
