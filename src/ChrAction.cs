using UnityEngine;

/// <summary>
/// A character's skill, on the player. DoAction is the action button's entry (0: the character
/// table's skilltype, else 1 on the ground and 2 in the air); no skill starts while one plays.
/// play_action is the player's chrInfo.play_action.
/// </summary>
public abstract class ChrAction : MonoBehaviour
{
    public tk2dSpriteAnimator ani;
    public ChrInfo chr_info;
    public int action_type;

    public bool play_action
    {
        get
        {
            return chr_info.play_action;
        }
        set
        {
            chr_info.play_action = value;
        }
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
        GameMainFSM main = GlobalObjects.GameMain;
        PlayCharacterFSM fsm = main.playFSM;
        if (play_action || chr_info.control_lock || fsm.attack_mode || fsm.super_attack_mode
            || fsm.state == PlayCharacterFSM.PlayState.FadeIN || fsm.state == PlayCharacterFSM.PlayState.WarpToSpace)
        {
            return;
        }
        if (type == 0)
        {
            type = GlobalFunctions.GetCharInfo(main.playerChar).skilltype;
        }
        if (type == 0)
        {
            type = fsm.isLanding ? 1 : 2;
        }
        // The mask item: a kill during it must not cancel the character's own last skill.
        if (this != main.chrAction)
        {
            main.chrAction.action_type = 0;
        }
        action_type = type;
        if (type == 1)
        {
            ExcutePersonalAction_Type1();
        }
        else if (type == 2)
        {
            ExcutePersonalAction_Type2();
        }
        else
        {
            ExcutePersonalAction_Type3();
        }
    }
}
