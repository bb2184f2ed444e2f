/*
 * Runs two super-mode attacks for this character. Type 1 is timed: Update turns nearby objects
 * into coins while jump is not held. It ends the action after max*percent seconds, or as soon as
 * the FSM reports the character is not landing. Type 2 lasts while jump is held and ends once it
 * is released. Cancel ends either type through the same end routines.
 */
using UnityEngine;

public class Action_Masao : ChrAction {

    private float start_action_time;
    float percent = 1;
    /// <summary>
    /// Replaced by the character table's skillmax in CulPercent before type 1 uses it.
    /// </summary>
    float max = 6;

    void Update()
    {
        if (play_action)
        {
            PlayCharacterFSM fsm = GlobalObjects.GameMain.playFSM;
            if (action_type == 1)
            {
                if (!fsm.pushed_jumping)
                    GlobalObjects.GameStage.ChangeObjsToCoin(300f);

                // With max 6 and percent 1.5, the action ends after 9 seconds. It also ends on the
                // first frame the character leaves the ground.
                if ((Time.time - start_action_time >= max * percent) || fsm.isLanding == false)
                {
                    ExcutePersonalAction_Type1_End();
                    // Cleared after ending so a stale action-end input is not acted on later.
                    fsm.pushed_actionend = false;
                }

            }
            else if (action_type == 2)
            {
                if (!GlobalObjects.GameMain.playFSM.pushed_jumping)
                    ExcutePersonalAction_Type2_End();
            }
        }
    }

    /// <summary>
    /// Uses skill level 1 when the user has no data for this character.
    /// </summary>
    void CulPercent()
    {
        int level = 1;
        CharacterData data = UserData.Instance.FindCharacter(PlayerCharacter.CHR_Masao);
        if (data != null)
        {
            level = data.skillLevel;
        }

        percent = GlobalFunctions.GetChrAddSkill(PlayerCharacter.CHR_Masao, level);
        max = CharacterManager.S.dic[600].skillmax;
    }

    #region Personal Action - Type 1
    protected override void ExcutePersonalAction_Type1()
    {
        CulPercent();

        // Sets the start time used by Update's duration check; it is paired with Time.time there.
        start_action_time = Time.time;
        play_action = true;
        ani.Play("attack_type1");
        GlobalObjects.GameMain.playFSM.attack_mode = true;
        GlobalObjects.GameMain.playFSM.super_attack_mode = true;

        GlobalObjects.GameMain.playFSM.ActiveSuperMode(false, false, 3f);
        Effect.ShowTwinkleEffect(transform);
    }

    protected void ExcutePersonalAction_Type1_End()
    {
        // Clears super mode and the attack flags, then calls ActiveSuperMode(true). It hides the
        // twinkle effect shown at the start.
        GlobalObjects.GameMain.playFSM.DeactiveSuperMode();
        GlobalObjects.GameMain.playFSM.attack_mode = false;
        GlobalObjects.GameMain.playFSM.super_attack_mode = false;
        play_action = false;
        GlobalObjects.GameMain.playFSM.ActiveSuperMode(true);

        Effect.HideTwinkleEffect(transform);

        RunningRecorder.S.AddSkill(PlayerCharacter.CHR_Masao);

        // Plays "Run" only when landing, so the character does not run while airborne.
        if (GlobalObjects.GameMain.playFSM.isLanding)
            ani.Play("Run");
    }
    #endregion

    #region Personal Action - Type 2
    protected override void ExcutePersonalAction_Type2()
    {
        play_action = true;
        ani.Play("attack_type0");
        GlobalObjects.GameMain.playFSM.attack_mode = true;
        GlobalObjects.GameMain.playFSM.super_attack_mode = true;
        GlobalObjects.GameMain.playFSM.ActiveSuperMode(false);
    }

    protected void ExcutePersonalAction_Type2_End()
    {
        // Subscribes the completion handler only at the end of the action. OnAniFinished's type 2
        // case then runs when the following clip completes.
        ani.AnimationCompleted += OnAniFinished;
        GlobalObjects.GameMain.playFSM.DeactiveSuperMode();
        GlobalObjects.GameMain.playFSM.attack_mode = false;
        GlobalObjects.GameMain.playFSM.super_attack_mode = false;
        play_action = false;

        RunningRecorder.S.AddSkill(PlayerCharacter.CHR_Masao);

        ani.Play("Run");
    }
    #endregion

    #region Personal Action - Type 3
    /// <summary>
    /// Does nothing, and Update has no type 3 branch, so no end routine is reached from here.
    /// </summary>
    protected override void ExcutePersonalAction_Type3()
    {
    }

    protected void ExcutePersonalAction_Type3_End()
    {
        RunningRecorder.S.AddSkill(PlayerCharacter.CHR_Masao);
    }
    #endregion

    #region PlayAction_Callback
    void OnAniFinished(tk2dSpriteAnimator ani, tk2dSpriteAnimationClip c)
    {
        this.ani.AnimationCompleted -= OnAniFinished;
        switch (action_type)
        {
            case 1:
                break;
            case 2:
                play_action = false;
                if (GlobalObjects.GameMain.playFSM.isLanding)
                    this.ani.Play("Run");
                break;
            case 3:
                break;
        }
    }

    public override void Cancel()
    {
        GlobalFunctions.Log("Try: Cancel Action " + action_type);
        if (action_type == 1)
            ExcutePersonalAction_Type1_End();
        else if (action_type == 2)
            ExcutePersonalAction_Type2_End();
    }
    #endregion
}
