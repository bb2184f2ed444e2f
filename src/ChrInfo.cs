using UnityEngine;

/// <summary>
/// The player's skill state shared by every ChrAction on him (PlayCharacterFSM.chrInfo).
/// </summary>
public class ChrInfo
{
    // Skills that move the player themselves lock the controls.
    public bool control_lock;
    public bool play_action;
    public float jump_speed_attack = 700f;

    // Stomps leave the player where he is.
    public bool GetCheckToCenter()
    {
        return false;
    }

    // The bounce after a stomp.
    public float GetJumpSpeed_Attack()
    {
        return jump_speed_attack;
    }
}
