using UnityEngine;

/// <summary>
/// Character voices: blank, so a voice only starts the scene object's silent AudioSource, while the
/// sound setting (GameApp.enable_sound) is on.
/// </summary>
public class ChrSoundManager : MonoBehaviour
{
    public static ChrSoundManager S;

    void Awake()
    {
        S = this;
    }

    public void Play(PlayerCharacter chr, ChrSndType type)
    {
        if (GameApp.enable_sound)
        {
            GetComponent<AudioSource>().Play();
        }
    }
}
