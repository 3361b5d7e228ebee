// Stand-in for NGUI, a Unity asset that no registry serves: the widgets these scripts set.
// Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
}

public class UISpriteData
{
    public string name;
}

public class UIAtlas : MonoBehaviour
{
    public readonly List<string> spriteNames = new List<string>();

    /// <summary>The sprite of that name, or null when the atlas lacks it.</summary>
    public UISpriteData GetSprite(string name)
    {
        return spriteNames.Contains(name) ? new UISpriteData { name = name } : null;
    }
}

public class UISprite : MonoBehaviour
{
    public UIAtlas atlas;
    public string spriteName;

    /// <summary>Sizes the widget to its sprite; the stand-in has no sizes.</summary>
    public void MakePixelPerfect()
    {
    }
}
