using System;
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

    /// <summary>A sound with only its name and length (art and audio are blank placeholders).</summary>
    public static AudioClip Clip(string name, float length)
    {
        return new AudioClip { name = name, length = length };
    }

    /// <summary>The music and effect managers both scenes have, with the buttons' sounds.</summary>
    public static EffectSoundManger Sound()
    {
        GameObject music = Obj("MusicManger");
        music.AddComponent<AudioSource>().playOnAwake = false;
        music.AddComponent<MusicManger>().bgm = new[] { Clip("bgm1", 60), Clip("bgm2", 60) };

        GameObject effect = Obj("EffectSoundManger");
        EffectSoundManger effects = effect.AddComponent<EffectSoundManger>();
        effects.effectSource = new AudioSource[3];
        for (int i = 0; i < effects.effectSource.Length; i++)
        {
            effects.effectSource[i] = effect.AddComponent<AudioSource>();
            effects.effectSource[i].playOnAwake = false;
        }
        effects.btnOK = Clip("ok", 0.3f);
        effects.btnNoMoney = Clip("noMoney", 0.3f);
        effects.btnCancel = Clip("cancel", 0.3f);
        return effects;
    }

    /// <summary>The loading screen (hidden until shown) that loads the given scene.</summary>
    public static GameObject Loading(GameObject parent, int scene)
    {
        GameObject loading = Obj("Loading", parent, false);
        LoadingUI ui = loading.AddComponent<LoadingUI>();
        ui.scene = scene;
        ui.cnBar = Add<UIProgressBar>(loading, "CnBar");
        ui.enBar = Add<UIProgressBar>(loading, "EnBar");
        ui.progressText = Label(loading, "Progress");
        ui.tipsDesc = Label(loading, "Tips");
        return loading;
    }
}
