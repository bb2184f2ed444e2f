using UnityEngine;

/// <summary>
/// Character voices: no sound here.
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
    }
}
