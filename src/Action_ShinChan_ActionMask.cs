/*
 * Runs a scripted leap-out attack in stages. Type 1 locks control, enters super mode and plays
 * "attack_type0". When that clip completes, OnFinishAni sets play_action and Update flies the
 * character right to x 740. It brings the character back to the player's front x, then waits for
 * landing. On landing the end routine plays the return clip, and its completion through
 * OnFinishAni calls OnReturnEnd, which restores control, scrolling and the Run state.
 */
using UnityEngine;

public class Action_ShinChan_ActionMask : ChrAction
{
    private bool enable_himawari_end_action         = false;
    private bool return_back                        = false;
    /// <summary>
    /// isFall marks the wait-for-landing stage, and isEndAction1 tells OnFinishAni whether the
    /// return clip or the opening clip has just completed.
    /// </summary>
    private bool isFall = false, isEndAction1 = false;

    void Update()
    {
        if (play_action)
        {
            // Checked before return_back, so once the character is back it only waits for landing
            // and no longer moves.
            if (isFall)
            {
                if(GlobalObjects.GameMain.playFSM.isLanding ==true)
                {
                    isFall = false;
                    ExcutePersonalAction_Type1_End();
                }
            }
            else if (return_back)
            {
                transform.Translate(-22, 7, 0);
                if (transform.position.x <= GlobalObjects.GameMain.player_front_x)
                {
                    // Snaps x exactly to player_front_x, since the 22-unit steps can overshoot it.
                    transform.position = new Vector3(GlobalObjects.GameMain.player_front_x, transform.position.y, transform.position.z);
                    isFall = true;
                    return_back = false;
                    return;
                }
            }
            else
            {
                transform.Translate(16, 0, 0);
                if (transform.position.x >= 740f)
                {
                    return_back = true;
                }
            }
        }
    }

    #region Personal Action - Type 3
    protected override void ExcutePersonalAction_Type3()
    {
    }

    protected void ExcutePersonalAction_Type3_End()
    {
        RunningRecorder.S.AddSkill(PlayerCharacter.CHR_Shin_Action);
    }
    #endregion

    #region Personal Action - Type 2
    protected override void ExcutePersonalAction_Type2()
    {
    }

    protected void ExcutePersonalAction_Type2_End()
    {
        RunningRecorder.S.AddSkill(PlayerCharacter.CHR_Shin_Action);
    }
    #endregion

    #region Personal Action - Type 1
    protected override void ExcutePersonalAction_Type1()
    {
        isFall = false;
        isEndAction1 = false;
        GamePlay.StopScroll();
        ani.AnimationCompleted += OnFinishAni;
        ani.Play("attack_type0");
        
        chr_info.control_lock = true;
        GlobalObjects.GameMain.playFSM.state = PlayCharacterFSM.PlayState.Idle;
        GlobalObjects.GameMain.playFSM.ActiveSuperMode(false, false, 100f);
        GlobalObjects.GameMain.playFSM.attack_mode = true;
        GlobalObjects.GameMain.playFSM.super_attack_mode = true;
    }

    protected void ExcutePersonalAction_Type1_End()
    {
        play_action = false;
        return_back = false;
        isEndAction1 = true;
        // OnFinishAni removed itself after the opening clip, so it is subscribed again here for
        // the return clip.
        ani.AnimationCompleted += OnFinishAni;
        ani.Play("attack_type0_Return");

        RunningRecorder.S.AddSkill(PlayerCharacter.CHR_Shin_Action);
    }

    void OnFinishAni(tk2dSpriteAnimator ani, tk2dSpriteAnimationClip c)
    {
        this.ani.AnimationCompleted -= OnFinishAni;
        // The same handler serves both clips, and isEndAction1 chooses between starting the flight
        // and finishing the action.
        if (isEndAction1)
        {
            enable_himawari_end_action = true;
            OnReturnEnd(ani);
        }
        else
        {
            play_action = true;
            enable_himawari_end_action = false;
        }
    }

    void OnReturnEnd(tk2dSpriteAnimator ani)
    {
        GlobalFunctions.Log("OnReturnEnd");
        enable_himawari_end_action = false;
        GlobalObjects.GameMain.playFSM.attack_mode = false;
        GlobalObjects.GameMain.playFSM.super_attack_mode = false;
        GlobalObjects.GameMain.playFSM.DeactiveSuperMode();
        chr_info.control_lock = false;
        GamePlay.StartScroll();
        // Sets the FSM back to Run, undoing the Idle state forced at the start of type 1.
        GlobalObjects.GameMain.playFSM.state = PlayCharacterFSM.PlayState.Run;
        ani.Play("Run");
        
        play_action = false;
    }
    #endregion

    /// <summary>
    /// Returns false only during the outbound leg of the flight; in every other case it returns
    /// true.
    /// </summary>
    public bool CheckEnable_GetCoin()
    {
        return !(play_action && !return_back);
    }
}
