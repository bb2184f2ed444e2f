// Stand-in for this game's copy of NGUI 2.x UISpriteAnimation: counts frameCount frames at 30 a
// second (nothing is drawn); PlaySingle plays them once and then calls playComeEnd.
using System;
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class UISpriteAnimation : MonoBehaviour
{
    public delegate void PlayComeEnd();

    public int frameCount = 10;
    public bool loop = true;
    [NonSerialized]
    public PlayComeEnd playComeEnd;

    float mDelta;
    int mIndex;
    bool mActive = true;

    public void PlaySingle()
    {
        loop = false;
        mIndex = 0;
        mDelta = 0f;
        mActive = true;
    }

    void Update()
    {
        if (!mActive)
        {
            return;
        }
        mDelta += Time.deltaTime;
        float rate = 1f / 30f;
        if (mDelta < rate)
        {
            return;
        }
        mDelta -= rate;
        if (++mIndex >= frameCount)
        {
            mIndex = 0;
            mActive = loop;
        }
        if (!mActive && playComeEnd != null)
        {
            playComeEnd();
        }
    }
}
