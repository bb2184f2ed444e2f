using UnityEngine;

/// <summary>
/// Character voices: no sound here.
/// </summary>
public class ChrSoundManager : MonoBehaviour
{
    static ChrSoundManager s;

    public static ChrSoundManager S
    {
        get
        {
            if (s == null)
            {
                s = new GameObject("ChrSoundManager").AddComponent<ChrSoundManager>();
            }
            return s;
        }
    }

    void Awake()
    {
        s = this;
    }

    public void Play(PlayerCharacter chr, ChrSndType type)
    {
    }
}
