// Replacement for the HUDText add-on (floating texts over NGUI), written from the game's caller
// (HudTextManger): Add keeps each text until it has stayed stayDuration seconds and
// faded out; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class HUDText : MonoBehaviour
{
    /// <summary>Seconds a text takes to fade out after its stay.</summary>
    public const float fadeDuration = 1f;

    public class Entry
    {
        public string text;
        public float until;
    }

    /// <summary>The texts on show, oldest first.</summary>
    public readonly List<Entry> entries = new List<Entry>();

    public void Add(object obj, Color c, float stayDuration)
    {
        entries.Add(new Entry { text = obj == null ? "" : obj.ToString(), until = Time.time + stayDuration + fadeDuration });
    }

    void Update()
    {
        entries.RemoveAll(e => Time.time >= e.until);
    }
}
