// Stand-in for NGUI 2.x UITweener: runs a tween over duration seconds of unscaled frame time in
// Update, samples it through the easing method and calls onFinished at the end.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    /// <summary>
    /// EaseInOut and BounceOut, which NGUI's Method also has, are absent here.
    /// </summary>
    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut,
        BounceIn,
    }

    public delegate void OnFinished(UITweener tween);

    public Method method = Method.Linear;
    public float duration = 1f;
    /// <summary>
    /// Only this delegate is called at the end; NGUI's eventReceiver and callWhenFinished message
    /// are absent.
    /// </summary>
    [NonSerialized]
    public OnFinished onFinished;

    int mLastFrame;
    float mFactor;
    float mSign = 1f;

    float amountPerDelta
    {
        get
        {
            return (duration > 0f ? 1f / duration : 1000f) * mSign;
        }
    }

    protected void OnEnable()
    {
        mLastFrame = Time.frameCount;
    }

    protected void Start()
    {
        Update();
    }

    /// <summary>
    /// Plays once only: NGUI's Loop and PingPong styles are absent, so on passing either end the
    /// tween clamps, reports the finish and disables itself when that end lies in the played
    /// direction.
    /// </summary>
    protected void Update()
    {
        // Time as NGUI's IgnoreTimeScale counts it: unscaled, once a frame (Play calls this too).
        float delta = mLastFrame != Time.frameCount ? Time.unscaledDeltaTime : 0f;
        mLastFrame = Time.frameCount;
        mFactor += amountPerDelta * delta;
        if (mFactor > 1f || mFactor < 0f)
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            if (onFinished != null)
            {
                onFinished(this);
            }
            if ((mFactor == 1f && mSign > 0f) || (mFactor == 0f && mSign < 0f))
            {
                enabled = false;
            }
        }
        else
        {
            Sample(mFactor, false);
        }
    }

    public void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        if (method == Method.EaseIn)
        {
            val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
        }
        else if (method == Method.EaseOut)
        {
            val = Mathf.Sin(0.5f * Mathf.PI * val);
        }
        else if (method == Method.BounceIn)
        {
            val = BounceLogic(val);
        }
        OnUpdate(val, isFinished);
    }

    static float BounceLogic(float val)
    {
        if (val < 0.363636f)
        {
            return 7.5685f * val * val;
        }
        if (val < 0.727272f)
        {
            val -= 0.545454f;
            return 7.5625f * val * val + 0.75f;
        }
        if (val < 0.90909f)
        {
            val -= 0.818181f;
            return 7.5625f * val * val + 0.9375f;
        }
        val -= 0.9545454f;
        return 7.5625f * val * val + 0.984375f;
    }

    public void Play(bool forward)
    {
        mSign = forward ? 1f : -1f;
        enabled = true;
        mLastFrame = Time.frameCount;
        Update();
    }

    public void Reset()
    {
        mFactor = mSign < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    // A tween begun with no duration takes its end value at once.
    protected void EndIfInstant()
    {
        if (duration <= 0f)
        {
            Sample(1f, true);
            enabled = false;
        }
    }

    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mSign = 1f;
        comp.onFinished = null;
        comp.enabled = true;
        comp.mLastFrame = Time.frameCount;
        return comp;
    }
}
