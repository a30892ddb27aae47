// Replacement for NGUI 3's UIProgressBar, UISlider and EventDelegate, written from the game's
// callers and NGUI's documented behaviour: the bar holds its value (0..1); a new value runs onChange
// with UIProgressBar.current set to the bar.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A callback list entry, as NGUI's onChange / onFinished lists hold them.</summary>
public class EventDelegate
{
    public delegate void Callback();

    readonly Callback mCallback;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    /// <summary>Adds the callback to the list unless it is there already.</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        foreach (EventDelegate d in list)
            if (d.mCallback == callback) return d;
        EventDelegate ed = new EventDelegate(callback);
        list.Add(ed);
        return ed;
    }

    /// <summary>Runs every callback in the list.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray()) d.Execute();
    }

    public bool Execute()
    {
        if (mCallback == null) return false;
        mCallback();
        return true;
    }
}

public class UIProgressBar : MonoBehaviour
{
    /// <summary>The bar whose onChange is running.</summary>
    public static UIProgressBar current;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set
        {
            float v = value < 0f ? 0f : (value > 1f ? 1f : value);
            if (v == mValue) return;
            mValue = v;
            UIProgressBar before = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = before;
        }
    }
}

public class UISlider : UIProgressBar
{
}
