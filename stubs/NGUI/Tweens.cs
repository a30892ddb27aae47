// Replacement for NGUI 3's tweens (UITweener, TweenPosition, TweenAlpha, TweenScale, TweenWidth,
// TweenColor, TweenRotation), written from the game's callers and NGUI's documented behaviour:
// linear, played once; after the delay the value moves from `from` to `to` over `duration` and ends
// exactly on the target, then the tween disables itself and runs onFinished.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unlike NGUI's UITweener, this stub has no style (loop, ping-pong), animation curve or easing
/// method, so every tween runs linearly once; a caller that sets those in NGUI gets nothing for
/// them here.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float delay;
    public bool ignoreTimeScale = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float mFactor;
    float mDirection = 1f;
    bool mStarted;
    float mDelayLeft;

    /// <summary>Sets the value for the given factor.</summary>
    protected abstract void Sample(float factor);

    protected void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!mStarted)
        {
            mStarted = true;
            mDelayLeft = delay;
        }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= delta;
            if (mDelayLeft > 0f) return;
            delta = -mDelayLeft;
            mDelayLeft = 0f;
        }
        mFactor += (duration > 0f ? delta / duration : 1f) * mDirection;
        if ((mDirection > 0f && mFactor >= 1f) || (mDirection < 0f && mFactor <= 0f))
        {
            mFactor = mDirection > 0f ? 1f : 0f;
            Sample(mFactor);
            enabled = false;
            // NGUI sets the static UITweener.current to this tween while onFinished runs; this
            // stub has no current, so a callback cannot ask which tween finished.
            EventDelegate.Execute(onFinished);
        }
        else
        {
            Sample(mFactor);
        }
    }

    public void PlayForward() { Play(true); }

    public void PlayReverse() { Play(false); }

    public void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        enabled = true;
    }

    /// <summary>Back to the start of the current direction; the delay is waited again.</summary>
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDirection > 0f ? 0f : 1f;
        Sample(mFactor);
    }

    /// <summary>The tween of type T on go (added if missing), restarted forward over duration.</summary>
    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.duration = duration;
        comp.mStarted = false;
        comp.mFactor = 0f;
        comp.mDirection = 1f;
        comp.enabled = true;
        return comp;
    }

    /// <summary>With no duration the target is set at once.</summary>
    protected void FinishIfInstant()
    {
        if (duration > 0f) return;
        mFactor = 1f;
        Sample(1f);
        enabled = false;
    }

    protected static float Lerp(float a, float b, float t) { return a + (b - a) * t; }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 value
    {
        get { return transform.localPosition; }
        set { transform.localPosition = value; }
    }

    protected override void Sample(float f)
    {
        value = f >= 1f ? to : from + (to - from) * f;
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = comp.value;
        comp.to = pos;
        comp.FinishIfInstant();
        return comp;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }

    protected override void Sample(float f)
    {
        value = f >= 1f ? to : from + (to - from) * f;
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = comp.value;
        comp.to = scale;
        comp.FinishIfInstant();
        return comp;
    }
}

public class TweenRotation : UITweener
{
    public Quaternion from = new Quaternion(0f, 0f, 0f, 1f);
    public Quaternion to = new Quaternion(0f, 0f, 0f, 1f);

    public Quaternion value
    {
        get { return transform.localRotation; }
        set { transform.localRotation = value; }
    }

    protected override void Sample(float f)
    {
        value = f >= 1f ? to : (f <= 0f ? from : Quaternion.Slerp(from, to, f));
    }

    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation comp = Begin<TweenRotation>(go, duration);
        comp.from = comp.value;
        comp.to = rot;
        comp.FinishIfInstant();
        return comp;
    }
}

/// <summary>The alpha of the object's widget; with no widget the value is only kept.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;
    float mAlpha = 1f;

    public float value
    {
        get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.alpha : mAlpha; }
        set { mAlpha = value; UIWidget w = GetComponent<UIWidget>(); if (w != null) w.alpha = value; }
    }

    protected override void Sample(float f)
    {
        value = f >= 1f ? to : Lerp(from, to, f);
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        comp.FinishIfInstant();
        return comp;
    }
}

/// <summary>The color of the object's widget; with no widget the value is only kept.</summary>
public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;
    Color mColor = Color.white;

    public Color value
    {
        get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.color : mColor; }
        set { mColor = value; UIWidget w = GetComponent<UIWidget>(); if (w != null) w.color = value; }
    }

    protected override void Sample(float f)
    {
        value = f >= 1f ? to : new Color(Lerp(from.r, to.r, f), Lerp(from.g, to.g, f),
            Lerp(from.b, to.b, f), Lerp(from.a, to.a, f));
    }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor comp = Begin<TweenColor>(go, duration);
        comp.from = comp.value;
        comp.to = color;
        comp.FinishIfInstant();
        return comp;
    }
}

/// <summary>The width of the object's widget.</summary>
public class TweenWidth : UITweener
{
    public int from = 100;
    public int to = 100;
    UIWidget mWidget;

    UIWidget widget { get { if (mWidget == null) mWidget = GetComponent<UIWidget>(); return mWidget; } }

    public int value
    {
        get { return widget != null ? widget.width : 0; }
        set { if (widget != null) widget.width = value; }
    }

    protected override void Sample(float f)
    {
        value = f >= 1f ? to : (int)System.Math.Round(Lerp(from, to, f));
    }

    public static TweenWidth Begin(UIWidget widget, float duration, int width)
    {
        TweenWidth comp = Begin<TweenWidth>(widget.gameObject, duration);
        comp.mWidget = widget;
        comp.from = widget.width;
        comp.to = width;
        comp.FinishIfInstant();
        return comp;
    }
}
