/*
 * Flies the character out and back across the screen. While play_action is set, Update moves it
 * right 16 units per frame until x reaches 740, then left 22 and up 7 per frame until it is back
 * at the player's front x. Action type 3 locks control and enters super mode before the flight.
 * Its end plays "return_action", and Update polls until that clip stops, then OnFinishAni_Himawari
 * restores control and drops the character into the air state.
 */
using UnityEngine;

public class Action_Himawari : ChrAction
{
    private bool enable_himawari_end_action = false;
    private bool return_back = false;

    void Start()
    {
    }

    void Update()
    {
        // Types 1 and 2 also set play_action, so they run this same outbound and return flight.
        if (play_action)
        {
            if (return_back)
            {
                this.transform.Translate(-22f, 7f, 0f);
                // Reaching player_front_x ends the action. The return makes Update fall into the
                // polling branch from the next frame.
                if (transform.position.x <= GlobalObjects.GameMain.player_front_x)
                {
                    ExcutePersonalAction_Type3_End();
                    return;
                }
            }
            else
            {
                this.transform.Translate(16f, 0f, 0f);
                if (transform.position.x >= 740f)
                {
                    return_back = true;
                }
            }
        }
        else if (enable_himawari_end_action == true)
        {
            tk2dSpriteAnimator ani = GetComponent<tk2dSpriteAnimator>();
            if (ani.IsPlaying("return_action") == false)
            {
                OnFinishAni_Himawari(ani, null);
            }
        }
    }
    #region Personal Action - Type 1
    protected override void ExcutePersonalAction_Type1()
    {
        play_action = true;
    }

    protected void ExcutePersonalAction_Type1_End()
    {
        RunningRecorder.S.AddSkill(PlayerCharacter.CHR_Himawari);
    }
    #endregion

    #region Personal Action - Type 2
    protected override void ExcutePersonalAction_Type2()
    {
        play_action = true;
    }

    protected void ExcutePersonalAction_Type2_End()
    {
        RunningRecorder.S.AddSkill(PlayerCharacter.CHR_Himawari);
    }
    #endregion

    #region Personal Action - Type 3
    protected override void ExcutePersonalAction_Type3()
    {
        play_action = true;
        print("!! Action_Himawari !!");

        // Locks control and forces the Idle state so normal player control does not fight the
        // scripted flight. Super mode is started with a value of 100 and the attack flags are set.
        chr_info.control_lock = true;
        GlobalObjects.GameMain.playFSM.state = PlayCharacterFSM.PlayState.Idle;
        GlobalObjects.GameMain.playFSM.ActiveSuperMode(false, false, 100f);
        GlobalObjects.GameMain.playFSM.attack_mode = true;
        GlobalObjects.GameMain.playFSM.super_attack_mode = true;
        ani.Play("attack_type1");

        this.enable_himawari_end_action = false;
    }

    protected void ExcutePersonalAction_Type3_End()
    {
        print("!! EndAction_Himawari !!");
        play_action = false;
        // Resets return_back so the next activation starts with the outbound leg.
        this.return_back = false;
        ani.Play("return_action");
        this.enable_himawari_end_action = true;

        RunningRecorder.S.AddSkill(PlayerCharacter.CHR_Himawari);
    }


    void OnFinishAni_Himawari(tk2dSpriteAnimator ani, tk2dSpriteAnimationClip c)
    {
        print("!! OnFinishAni_Himawari !!");
        this.enable_himawari_end_action = false;
        GlobalObjects.GameMain.playFSM.attack_mode = false;
        GlobalObjects.GameMain.playFSM.super_attack_mode = false;
        GlobalObjects.GameMain.playFSM.DeactiveSuperMode();
        chr_info.control_lock = false;
        // Puts the player in InAir and plays "JumpDown", so the character falls back after the
        // return.
        GlobalObjects.GameMain.playFSM.state = PlayCharacterFSM.PlayState.InAir;
        ani.Play("JumpDown");
        play_action = false;
    }
    #endregion

    /// <summary>
    /// Returns false only during the outbound leg, that is while the action is playing and not yet
    /// returning; in every other case it returns true.
    /// </summary>
    public bool CheckEnable_GetCoin()
    {
        return !(play_action && !return_back);
    }
}
