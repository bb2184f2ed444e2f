using UnityEngine;

/// <summary>
/// A character's skill, on the player. DoAction(0) is the action button's entry: it picks the
/// type (1 on the ground, 2 in the air) and runs ExcutePersonalAction_TypeN; no skill starts while
/// one plays. play_action is the player's chrInfo.play_action.
/// </summary>
public abstract class ChrAction : MonoBehaviour
{
    public tk2dSpriteAnimator ani;
    public ChrInfo chr_info;
    public int action_type;

    public bool play_action
    {
        get { return chr_info.play_action; }
        set { chr_info.play_action = value; }
    }

    void Awake()
    {
        ani = GetComponent<tk2dSpriteAnimator>();
        chr_info = GetComponent<PlayCharacterFSM>().chrInfo;
    }

    protected abstract void ExcutePersonalAction_Type1();
    protected abstract void ExcutePersonalAction_Type2();
    protected abstract void ExcutePersonalAction_Type3();

    public virtual void Cancel()
    {
    }

    public void DoAction(int type)
    {
        PlayCharacterFSM fsm = GlobalObjects.GameMain.playFSM;
        if (play_action || chr_info.control_lock || fsm.attack_mode || fsm.super_attack_mode
            || fsm.state == PlayCharacterFSM.PlayState.FadeIN || fsm.state == PlayCharacterFSM.PlayState.WarpToSpace)
            return;
        if (type == 0)
            type = fsm.isLanding ? 1 : 2;
        action_type = type;
        if (type == 1)
            ExcutePersonalAction_Type1();
        else if (type == 2)
            ExcutePersonalAction_Type2();
        else
            ExcutePersonalAction_Type3();
    }
}
