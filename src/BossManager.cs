using UnityEngine;

/// <summary>
/// The space boss's assets (art is blank: it only notes they are loaded).
/// </summary>
public class BossManager
{
    public static readonly BossManager S = new BossManager();
    public bool loaded;

    public void LoadSpaceBossAsset()
    {
        loaded = true;
    }
}
