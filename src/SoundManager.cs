using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The run's sounds: nothing is heard, each one played is recorded by name.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager S;
    public List<string> played = new List<string>();

    void Awake()
    {
        S = this;
    }

    public void PlaySnd(StageObjectType type, bool loop, float volume, float pitch)
    {
        PlaySnd(type.ToString(), loop, volume, pitch);
    }

    public void PlaySnd(string name, bool loop, float volume, float pitch)
    {
        if (GameApp.enable_sound)
        {
            played.Add(name);
        }
    }
}
