using UnityEngine;

/// <summary>
/// The space boss's assets (art is blank: nothing to load).
/// </summary>
public class BossManager
{
    public static readonly BossManager S = new BossManager();

    public void LoadSpaceBossAsset()
    {
    }
}
