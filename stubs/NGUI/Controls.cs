// Replacement for NGUI 3's UIButton, UIToggle, UIInput, UISpriteAnimation and UIEventListener,
// written from the game's callers and NGUI's documented behaviour. Each holds its state; the host
// raises the clicks and presses through UIEventListener.
using UnityEngine;

/// <summary>A button: whether it takes input, and the sprite it shows normally.</summary>
public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
    string mNormalSprite;

    /// <summary>Setting it also shows the sprite on this object's UISprite, if any.</summary>
    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null) sprite.spriteName = value;
        }
    }
}

/// <summary>A check box: the state it starts in (nothing here reads it back).</summary>
public class UIToggle : MonoBehaviour
{
    public bool startsActive;
}

/// <summary>A text input field.</summary>
public class UIInput : MonoBehaviour
{
    public string value = "";
}

/// <summary>A sprite animation: its frames are not drawn here.</summary>
public class UISpriteAnimation : MonoBehaviour
{
    /// <summary>Would take the frames again from the sibling UISprite's atlas; nothing to draw here.</summary>
    public void RebuildSpriteList()
    {
    }
}

/// <summary>Per-object input callbacks.</summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;

    /// <summary>The object's listener, added if it has none.</summary>
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}
