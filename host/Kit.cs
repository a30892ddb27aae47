using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Small helpers the scene builders share: objects, widgets and buttons wired the way NGUI's
/// inspector would wire them. Art is a blank placeholder: sprites keep only their names.
/// </summary>
public static class Kit
{
    public static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
        }
        if (!active)
        {
            go.SetActive(false);
        }
        return go;
    }

    public static T Add<T>(GameObject parent, string name, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    public static UILabel Label(GameObject parent, string name, string text = "")
    {
        UILabel label = Add<UILabel>(parent, name);
        label.text = text;
        return label;
    }

    public static UISprite Sprite(GameObject parent, string name, string spriteName = "")
    {
        UISprite sprite = Add<UISprite>(parent, name);
        sprite.spriteName = spriteName;
        return sprite;
    }

    /// <summary>A button whose click calls the handler with the button itself.</summary>
    public static GameObject Button(GameObject parent, string name, Action<GameObject> click, bool active = true)
    {
        GameObject go = Obj(name, parent, active);
        go.AddComponent<UISprite>();
        go.AddComponent<UIButton>();
        OnClick(go, click);
        return go;
    }

    /// <summary>Wires a click on an existing object.</summary>
    public static void OnClick(GameObject go, Action<GameObject> click)
    {
        UIEventListener.Get(go).onClick = g => click(g);
    }

    /// <summary>A held button: press calls down, release calls up.</summary>
    public static GameObject Hold(GameObject parent, string name, Action<GameObject> down, Action<GameObject> up)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<UISprite>();
        go.AddComponent<UIButton>();
        UIEventListener.Get(go).onPress = (g, pressed) => { if (pressed) down(g); else up(g); };
        return go;
    }

    /// <summary>Sets a field the inspector would set, public or private.</summary>
    public static void Set(object target, string field, object value)
    {
        Type type = target.GetType();
        FieldInfo info = null;
        while (info == null && type != null)
        {
            info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            type = type.BaseType;
        }
        if (info == null)
        {
            throw new ArgumentException(target.GetType().Name + " has no field " + field);
        }
        info.SetValue(target, value);
    }
}
