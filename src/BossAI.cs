using UnityEngine;

/// <summary>
/// The space boss: hit once a second while the player is in space; a boss run pays its bonus when hp is gone.
/// </summary>
public class BossAI
{
    public static readonly BossAI S = new BossAI();
    public int hp;

    public void Init()
    {
        hp = 3;
    }
}
