using UnityEngine;

/// <summary>
/// The space boss: it takes a hit a second while the player is in space; beaten, it pays a bonus.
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
