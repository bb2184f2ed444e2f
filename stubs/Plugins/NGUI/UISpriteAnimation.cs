// Stand-in for this game's copy of NGUI 2.x UISpriteAnimation: steps the sprite through its frames
// (namePrefix + 0 .. frameCount - 1, as there is no atlas); PlaySingle plays them once and then
// calls playComeEnd.
using System;
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class UISpriteAnimation : MonoBehaviour
{
    public delegate void PlayComeEnd();

    public int framesPerSecond = 30;
    public string namePrefix = "";
    public int frameCount = 10;
    public bool loop = true;
    [NonSerialized]
    public PlayComeEnd playComeEnd;

    UISprite mSprite;
    float mDelta;
    int mIndex;
    bool mActive = true;

    void Start()
    {
        mSprite = GetComponent<UISprite>();
    }

    public void PlaySingle()
    {
        loop = false;
        mIndex = 0;
        mDelta = 0f;
        mActive = true;
    }

    void Update()
    {
        if (!mActive || framesPerSecond <= 0) return;
        mDelta += Time.deltaTime;
        float rate = 1f / framesPerSecond;
        if (mDelta < rate) return;
        mDelta -= rate;
        if (++mIndex >= frameCount)
        {
            mIndex = 0;
            mActive = loop;
        }
        if (mActive)
        {
            if (namePrefix.Length > 0) mSprite.spriteName = namePrefix + mIndex;
        }
        else if (playComeEnd != null)
        {
            playComeEnd();
        }
    }
}
