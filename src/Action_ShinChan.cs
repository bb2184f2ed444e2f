/*
 * Runs two timed super-mode attacks. Each type computes its duration as max*percent, enters super
 * mode, turns on the magnet buff and starts a clip. Update ends it once the time has passed. The
 * end routine clears the attack flags and the magnet, and plays a return clip. When that clip
 * completes, OnAniFinished leaves super mode and plays "Run".
 */
using UnityEngine;

public class Action_ShinChan : ChrAction
{
    private const float SHINCHAN_ACTION_MAX_TIME = 10f;

    private float start_action_time;
    /// <summary>
    /// Starts at 0, so it relies on CulPercent running in each activation before Update compares
    /// against max*percent.
    /// </summary>
    float percent;
    float max = SHINCHAN_ACTION_MAX_TIME;

    void Update()
    {
        if (!play_action)
            return;
        if(action_type == 1)
        {
            // Elapsed time uses Time.fixedTime, while the start time was taken from Time.time.
            // With max 10 and percent 1.2, the action ends 12 seconds after activation.
            if (Time.fixedTime - start_action_time >= max*percent)
                ExcutePersonalAction_Type1_End();
        }
        else if (action_type == 2)
        {
            if(Time.fixedTime - start_action_time >= max*percent)
                ExcutePersonalAction_Type2_End();
        }
    }

    /// <summary>
    /// Reads the level and the table row of the default character. A missing user record falls back
    /// to level 1.
    /// </summary>
    void CulPercent()
    {
        int level = 1;
        CharacterData data = UserData.Instance.FindCharacter(PlayerCharacter.CHR_DEFAULT);
        if (data != null)
        {
            level = data.skillLevel;
        }

        percent = GlobalFunctions.GetChrAddSkill(PlayerCharacter.CHR_DEFAULT, level);
        max = CharacterManager.S.dic[100].skillmax;

    }

    #region Personal Action - Type 1
    protected override void ExcutePersonalAction_Type1()
    {
        CulPercent();

        play_action = true;
        start_action_time = Time.time;
        ani.Play("attack_type0");
        Effect.ShowTornadoEffect(transform);
        GlobalObjects.GameMain.playFSM.attack_mode = true;
        GlobalObjects.GameMain.playFSM.super_attack_mode = true;
        // The super mode is started with a value of 10, while the attack's own end is timed by
        // Update.
        GlobalObjects.GameMain.playFSM.ActiveSuperMode(false, false, 10f);

        GamePlay.stage_buff.buff_mag = true;
    }

    protected void ExcutePersonalAction_Type1_End()
    {
        GlobalFunctions.Log("ExcutePersonalAction_Type1_End");

        GlobalObjects.GameMain.playFSM.attack_mode = false;
        GlobalObjects.GameMain.playFSM.super_attack_mode = false;
        Effect.ShowTornadoReturnEffect(transform);
        ani.Play("attack_type0_return");
        ani.AnimationCompleted += OnAniFinished;
        // Clearing play_action here stops Update from calling this end routine again on later
        // frames.
        play_action = false;
        GamePlay.stage_buff.buff_mag = false;
        // Turns off the magnetic field together with buff_mag so coin attraction stops with the
        // action.
        GlobalObjects.GameStage.DeactiveMagneticField(false);

        RunningRecorder.S.AddSkill(PlayerCharacter.CHR_DEFAULT);
    }
    #endregion

    #region Personal Action - Type 2
    protected override void ExcutePersonalAction_Type2()
    {
        CulPercent();

        play_action = true;
        start_action_time = Time.time;
        ani.Play("attack_type1");
        GlobalObjects.GameMain.playFSM.attack_mode = true;
        GlobalObjects.GameMain.playFSM.super_attack_mode = true;
        GlobalObjects.GameMain.playFSM.ActiveSuperMode(false, false, 10f);

        GamePlay.stage_buff.buff_mag = true;
    }

    protected void ExcutePersonalAction_Type2_End()
    {
        GlobalObjects.GameMain.playFSM.attack_mode = false;
        GlobalObjects.GameMain.playFSM.super_attack_mode = false;
        // Type 2 has no tornado return effect; only type 1 shows one.
        ani.Play("attack_type1_return");
        ani.AnimationCompleted += OnAniFinished;
        play_action = false;
        GamePlay.stage_buff.buff_mag = false;
        GlobalObjects.GameStage.DeactiveMagneticField(false);

        RunningRecorder.S.AddSkill(PlayerCharacter.CHR_DEFAULT);
    }
    #endregion

    #region Personal Action - Type 3
    protected override void ExcutePersonalAction_Type3()
    {
    }

    protected void ExcutePersonalAction_Type3_End()
    {
        RunningRecorder.S.AddSkill(PlayerCharacter.CHR_DEFAULT);
    }
    #endregion

    #region PlayAction_Callback
    /// <summary>
    /// Super mode is left only after the return clip finishes, so the character stays protected
    /// during the return animation.
    /// </summary>
    void OnAniFinished(tk2dSpriteAnimator ani, tk2dSpriteAnimationClip c)
    {
        this.ani.AnimationCompleted -= OnAniFinished;
        switch (action_type)
        {
            case 1:
                GlobalObjects.GameMain.playFSM.DeactiveSuperMode();
                this.ani.Play("Run");
                break;
            case 2:
                GlobalObjects.GameMain.playFSM.DeactiveSuperMode();
                this.ani.Play("Run");
                break;
        }
    }
    #endregion
}
