using UnityEngine;

/// <summary>
/// Stand-in for the space boss's asset loader: the boss is not rebuilt here (art is blank), so
/// nothing is loaded.
/// </summary>
public class BossManager : MonoBehaviour
{
    public static BossManager S;

    void Awake()
    {
        S = this;
    }

    public void LoadSpaceBossAsset()
    {
    }
}
