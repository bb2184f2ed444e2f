using UnityEngine;

/// <summary>
/// The menu's music: it plays while the music setting (GameApp.enable_bgm) and enable_play are
/// both on. A run's start clears enable_play; the menu sets it again when it opens.
/// </summary>
public class MusicPlayer : MonoBehaviour
{
    public static bool enable_play = true;

    void Awake()
    {
        enable_play = true;
    }

    void Update()
    {
        AudioSource music = GetComponent<AudioSource>();
        bool on = GameApp.enable_bgm && enable_play;
        if (on && !music.isPlaying)
        {
            music.Play();
        }
        if (!on && music.isPlaying)
        {
            music.Stop();
        }
    }
}
