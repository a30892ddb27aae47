// Replacement for NGUI 3's widgets (UIWidget, UILabel, UISprite, UITexture, UIAtlas), written from
// the game's callers and NGUI's documented behaviour. Nothing is drawn: each widget holds its state.
using UnityEngine;

/// <summary>Base of every widget: color (its alpha included), depth and size.</summary>
public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
    public int width = 100;

    /// <summary>The color's alpha.</summary>
    public float alpha
    {
        get { return color.a; }
        set { Color c = color; c.a = value; color = c; }
    }
}

/// <summary>A text widget.</summary>
public class UILabel : UIWidget
{
    public string text = "";
    public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);
}

/// <summary>A sprite from an atlas, with its fill amount (0..1).</summary>
public class UISprite : UIWidget
{
    public string spriteName;
    public UIAtlas atlas;
    float mFill = 1f;

    public float fillAmount
    {
        get { return mFill; }
        set { mFill = value < 0f ? 0f : (value > 1f ? 1f : value); }
    }
}

/// <summary>A widget that shows a texture.</summary>
public class UITexture : UIWidget
{
    public Texture mainTexture;
}

/// <summary>A sprite atlas; known here by its name only.</summary>
public class UIAtlas : MonoBehaviour
{
}
