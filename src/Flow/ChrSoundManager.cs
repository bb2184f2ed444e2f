using UnityEngine;

/// <summary>
/// Character voices: no sound here, it keeps what it was asked to play.
/// </summary>
public class ChrSoundManager : MonoBehaviour
{
    static ChrSoundManager s;
    public string lastPlayed;

    public static ChrSoundManager S
    {
        get
        {
            if (s == null)
                s = new GameObject("ChrSoundManager").AddComponent<ChrSoundManager>();
            return s;
        }
    }

    void Awake()
    {
        s = this;
    }

    public void Play(PlayerCharacter chr, ChrSndType type)
    {
        lastPlayed = chr + ":" + type;
    }
}
