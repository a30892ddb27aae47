/*
 * Interprets one text command line at a time against the running scene. The first word picks the
 * action and the text after it, spaces kept, names an object path or gives the values. Objects are
 * found by matching their slash-joined hierarchy path against the end of the given path, among
 * active objects only. Clicks and presses call the NGUI UIEventListener delegates on the found
 * object directly, and the other actions set input, network or time state. Most actions end with
 * one engine step so their effect lands before the next command; `wait`, `show`, comments and
 * unknown words skip that step.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The player's commands: clicks and presses on NGUI buttons, keys, axes, tilt, swipes, time,
/// network, and `show`, which prints every active label, sprite and bar by its path.
/// </summary>
public static class Commands
{
    static float Number(string text)
    {
        // InvariantCulture makes "0.5" parse the same on every machine locale, including ones that
        // use a comma as the decimal mark.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>Runs one command; false at `quit`.</summary>
    public static bool Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # return early, so a script's comment lines cost no
        // engine frame.
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return true;
        }
        // Takes everything after the first word, so a path with inner spaces survives: "click  UI
        // Root/Ok" gives rest "UI Root/Ok".
        string rest = line.Substring(line.IndexOf(words[0]) + words[0].Length).Trim();
        GameObject target;
        switch (words[0])
        {
            case "click":
                target = Find(rest);
                if (target != null)
                {
                    UIEventListener listener = target.GetComponent<UIEventListener>();
                    // The delegate is invoked directly with the object, so no collider, hit test
                    // or button state is consulted here.
                    if (listener != null && listener.onClick != null)
                    {
                        listener.onClick(target);
                    }
                    else
                    {
                        Console.WriteLine("[Host] " + rest + " has no click handler");
                    }
                }
                break;
            case "press":
            case "release":
                target = Find(rest);
                if (target != null)
                {
                    UIEventListener listener = target.GetComponent<UIEventListener>();
                    if (listener != null && listener.onPress != null)
                    {
                        // One delegate serves both words: it gets true for `press` and false for
                        // `release`.
                        listener.onPress(target, words[0] == "press");
                    }
                    else
                    {
                        Console.WriteLine("[Host] " + rest + " has no press handler");
                    }
                }
                break;
            case "type":
                // Types text into the UIInput at PATH: `type PATH TEXT`.
                target = Find(words[1]);
                if (target != null)
                {
                    // The text is what follows the path: for "type Form/Input hello world", rest
                    // is "Form/Input hello world" and the text is "hello world".
                    target.GetComponent<UIInput>().value = rest.Substring(words[1].Length).Trim();
                }
                break;
            case "key":
                // The rest must be a KeyCode member name, for example `key Escape`.
                Input.SetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), rest));
                break;
            case "axis":
                Input.SetAxis(words[1], Number(words[2]));
                break;
            case "tilt":
                // Only x is set: `tilt 0.3` gives (0.3, 0, 0).
                Input.acceleration = new Vector3(Number(words[1]), 0, 0);
                break;
            case "swipe":
                Vector2 from = new Vector2(Screen.width / 2f, Screen.height / 2f);
                // Starts at screen centre and moves by dx and an optional dy: on 800x480, `swipe
                // 100` goes from (400,240) to (500,240).
                Vector2 to = from + new Vector2(Number(words[1]), words.Length > 2 ? Number(words[2]) : 0);
                Engine.QueueEvent(new Event { type = EventType.MouseDown, mousePosition = from });
                Engine.QueueEvent(new Event { type = EventType.MouseDrag, mousePosition = to });
                Engine.QueueEvent(new Event { type = EventType.MouseUp, mousePosition = to });
                // Runs three frame times so the queued down, drag and up are processed before the
                // final Step below.
                Engine.Run(3 * Engine.frameTime);
                break;
            case "wait":
                // Runs the engine for the given seconds and returns without the extra Step.
                Engine.Run(Number(words[1]));
                return true;
            case "network":
                // Any word other than "off" switches the network on, as local-area reachability.
                Application.internetReachability = words[1] == "off"
                    ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                break;
            case "show":
                Show();
                return true;
            case "quit":
                // The only command that returns false.
                return false;
            default:
                Console.WriteLine("[Host] unknown command: " + words[0]);
                return true;
        }
        Engine.Step();
        return true;
    }

    /// <summary>The object's path from its root, names joined by '/'.</summary>
    public static string PathOf(Transform t)
    {
        // Recurses up the parents: a "Label" under "Btn" under "UI Root" gives "UI
        // Root/Btn/Label".
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    /// <summary>The first active object whose path ends with the given path (whole names only).</summary>
    public static GameObject Find(string path)
    {
        foreach (GameObject go in Engine.AllObjects)
        {
            string full = PathOf(go.transform);
            // The whole-name rule comes from the "/" prefix: "Btn" matches "UI Root/Btn" but not
            // "UI Root/PauseBtn". The first match in AllObjects order wins.
            if (go.activeInHierarchy && (full == path || full.EndsWith("/" + path)))
            {
                return go;
            }
        }
        Console.WriteLine("[Host] no active object at " + path);
        return null;
    }

    static void Show()
    {
        foreach (GameObject go in Engine.AllObjects.Where(o => o.activeInHierarchy))
        {
            string path = PathOf(go.transform);
            UILabel label = go.GetComponent<UILabel>();
            if (label != null && label.enabled)
            {
                Console.WriteLine(path + " = \"" + label.text + "\"");
            }
            UISprite sprite = go.GetComponent<UISprite>();
            if (sprite != null && sprite.enabled)
            {
                // The fill is printed only below 1, with two decimals, e.g. "Items/SuperN2o/Black
                // [black 0.00]".
                Console.WriteLine(path + " [" + sprite.spriteName + (sprite.fillAmount < 1f ? " " + sprite.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : "") + "]");
            }
            HUDText hud = go.GetComponent<HUDText>();
            if (hud != null)
            {
                // Each floating text of the HUDText gets its own line, marked with ~.
                foreach (HUDText.Entry entry in hud.entries)
                {
                    Console.WriteLine(path + " ~ \"" + entry.text + "\"");
                }
            }
            UIProgressBar bar = go.GetComponent<UIProgressBar>();
            if (bar != null)
            {
                Console.WriteLine(path + " <" + bar.value.ToString("0.00", CultureInfo.InvariantCulture) + ">");
            }
        }
    }
}
