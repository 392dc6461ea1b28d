// Replacement for the NGUI interface library (not available here): only the members this app calls.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays from "from" to "to" (forward) or back (reverse) over duration seconds while enabled; at
/// the end it turns itself off and runs onFinished. Enabling it plays on in the last direction
/// (forward at first).
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    protected float mFactor;
    protected bool mForward = true;

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    public void Play(bool forward)
    {
        mForward = forward;
        enabled = true;
    }

    protected void Update()
    {
        float step = duration > 0f ? Time.deltaTime / duration : 1f;
        mFactor += mForward ? step : -step;
        bool finished = mForward ? mFactor >= 1f : mFactor <= 0f;
        mFactor = Mathf.Clamp01(mFactor);
        OnUpdate(mFactor);
        if (finished)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    /// <summary>
    /// Applies the value at this point of the tween (0 is from, 1 is to).
    /// </summary>
    protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = new Vector3(1f, 1f, 1f);
    public Vector3 to = new Vector3(1f, 1f, 1f);

    protected override void OnUpdate(float factor)
    {
        transform.localScale = Vector3.Lerp(from, to, factor);
    }
}

/// <summary>
/// from and to are Euler angles in degrees.
/// </summary>
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        Vector3 angles = Vector3.Lerp(from, to, factor);
        transform.localRotation = Quaternion.Euler(angles.x, angles.y, angles.z);
    }
}

/// <summary>
/// Fades the UIWidget on its object.
/// </summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
            widget.alpha = from + (to - from) * factor;
    }
}
