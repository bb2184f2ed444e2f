using UnityEngine;

/// <summary>
/// Stand-in for the space boss: its art and fight are a part of the game not rebuilt here, so Init
/// sets nothing up and the boss warp is a plain warp.
/// </summary>
public class BossAI : MonoBehaviour
{
    public static BossAI S;

    void Awake()
    {
        S = this;
    }

    public void Init()
    {
    }
}
