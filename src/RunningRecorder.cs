/*
 * Keeps one instance reachable through S, set in Awake, whose public counters other code raises
 * directly, such as kill_cnt on each stomp or hit from below in the player code.
 */
using UnityEngine;

/// <summary>
/// Counts what the player did in the run, for the result and the tasks.
/// </summary>
public class RunningRecorder : MonoBehaviour
{
    public static RunningRecorder S;

    /// <summary>
    /// Counters start at zero with the component, and this class never resets them.
    /// </summary>
    public int ferver_cnt, get_item_cnt, get_score_item_cnt, shin_cloth, kill_cnt;

    void Awake()
    {
        S = this;
    }

    public void AddActions(PlayerCharacter chr, int n)
    {
    }

    public void AddBarrier(PlayerCharacter chr, int n)
    {
    }

    public void AddCandy(PlayerCharacter chr, int n)
    {
    }

    public void AddChocolate(PlayerCharacter chr, int n)
    {
    }

    public void AddFloatStar(PlayerCharacter chr, int n)
    {
    }

    public void AddGoldStar(PlayerCharacter chr, int n)
    {
    }

    public void AddSilverStar(PlayerCharacter chr, int n)
    {
    }

    public void AddSkill(PlayerCharacter chr)
    {
    }

    public void AddStrawberry(PlayerCharacter chr, int n)
    {
    }

    public void AddSweet(PlayerCharacter chr, int n)
    {
    }
}
