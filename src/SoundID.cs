/*
 * Holds a sound ID as a string constant whose value equals its name.
 */
using UnityEngine;

public struct SoundID {
    public const string SND_ACTION_MASK = "SND_ACTION_MASK";//获得面具之前的声音
}
