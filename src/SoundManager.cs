using UnityEngine;

/// <summary>
/// The run's sounds: nothing is heard.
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
    }
}
