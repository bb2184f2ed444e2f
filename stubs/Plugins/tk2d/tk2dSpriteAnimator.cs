// Stand-in for 2D Toolkit's tk2dSpriteAnimator: plays clips of its clip table over time and raises
// AnimationEventTriggered on the clip's last frame and AnimationCompleted when a Once clip ends.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
    // The clip table (the game's data fills it); playing a name not in it adds a clip of the
    // default length.
    public List<tk2dSpriteAnimationClip> clips = new List<tk2dSpriteAnimationClip>();
    [NonSerialized]
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
    [NonSerialized]
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;

    tk2dSpriteAnimationClip currentClip;
    float clipTime;
    int lastFrame;
    bool playing;

    public int GetClipIdByName(string name)
    {
        for (int i = 0; i < clips.Count; i++)
        {
            if (clips[i].name == name)
            {
                return i;
            }
        }
        return -1;
    }

    public void Play(string name)
    {
        int id = GetClipIdByName(name);
        if (id == -1)
        {
            tk2dSpriteAnimationClip clip = new tk2dSpriteAnimationClip();
            clip.name = name;
            clips.Add(clip);
            id = clips.Count - 1;
        }
        Play(clips[id]);
    }

    // Replays the current clip, else the first of the table.
    public void Play()
    {
        if (currentClip == null && clips.Count > 0)
        {
            currentClip = clips[0];
        }
        if (currentClip != null)
        {
            Play(currentClip);
        }
    }

    public void Play(tk2dSpriteAnimationClip clip)
    {
        currentClip = clip;
        clipTime = 0f;
        lastFrame = -1;
        playing = true;
    }

    public void Stop()
    {
        playing = false;
    }

    public bool IsPlaying(string name)
    {
        return playing && currentClip != null && currentClip.name == name;
    }

    void Update()
    {
        if (!playing)
        {
            return;
        }
        tk2dSpriteAnimationClip clip = currentClip;
        clipTime += Time.deltaTime * clip.fps;
        int frame = (int)clipTime;
        bool done = clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && frame >= clip.frameCount;
        if (done)
        {
            frame = clip.frameCount - 1;
        }
        int eventFrame = clip.frameCount - 1;
        for (int f = lastFrame + 1; f <= frame; f++)
        {
            if (f % clip.frameCount == eventFrame && AnimationEventTriggered != null)
            {
                AnimationEventTriggered(this, clip, eventFrame);
                // A handler that plays or stops a clip ends this one's run.
                if (currentClip != clip || !playing || clipTime == 0f)
                {
                    return;
                }
            }
        }
        lastFrame = frame;
        if (done)
        {
            playing = false;
            if (AnimationCompleted != null)
            {
                AnimationCompleted(this, clip);
            }
        }
    }
}
