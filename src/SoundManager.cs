using UnityEngine;

/// <summary>
/// The run's sounds: blank, so a sound only starts the scene object's silent AudioSource, while the
/// sound setting (GameApp.enable_sound) is on.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager S;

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
            GetComponent<AudioSource>().Play();
        }
    }
}
