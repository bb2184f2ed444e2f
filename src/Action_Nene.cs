/*
 * Runs this character's coin attack. Types 1 and 2 behave the same: they stop scrolling and play
 * "attack_type1". On the clip's first animation event they clear all traps with a fever light
 * effect. When the clip completes they resume running and scrolling, set buff_to_coin, turn stage
 * objects into coins and release the rigidbody. Type 3 only sets percent at skill level 1 and
 * marks the action as playing.
 */
using UnityEngine;

public class Action_Nene : ChrAction {

    float percent = 1;
 
    /// <summary>
    /// Uses skill level 1 when the user has no data for this character.
    /// </summary>
    void CulPercent()
    {
        int level = 1;
        CharacterData data = UserData.Instance.FindCharacter(PlayerCharacter.CHR_Nene);
        if (data != null)
        {
            level = data.skillLevel;
        }

        percent = GlobalFunctions.GetChrAddSkill(PlayerCharacter.CHR_Nene, level);
    }

    #region Personal Action - Type 1
    protected override void ExcutePersonalAction_Type1()
    {
        CulPercent();

        play_action = true;
        // Both handlers unsubscribe themselves when they fire, so repeated activations do not
        // stack handlers.
        ani.AnimationCompleted += OnAniFinished;
        ani.AnimationEventTriggered += OnAniTrigger;
        GamePlay.StopScroll();
        ani.Play("attack_type1");
    }

    protected void ExcutePersonalAction_Type1_End()
    {
        ani.Play("Run");
        GamePlay.StartScroll();
        GamePlay.stage_buff.buff_to_coin = true;
        GlobalObjects.GameStage.ChangeObjsToCoin();
        play_action = false;
        // Setting isKinematic to false hands the character back to physics after the attack.
        rigidbody.isKinematic = false;

        RunningRecorder.S.AddSkill(PlayerCharacter.CHR_Nene);
    }

    #endregion

    #region Personal Action - Type 2
    protected override void ExcutePersonalAction_Type2()
    {
        CulPercent();

        play_action = true;
        ani.AnimationCompleted += OnAniFinished;
        ani.AnimationEventTriggered += OnAniTrigger;
        GamePlay.StopScroll();
        ani.Play("attack_type1");
    }

    protected void ExcutePersonalAction_Type2_End()
    {
        ani.Play("Run");
        GamePlay.StartScroll();
        GamePlay.stage_buff.buff_to_coin = true;
        GlobalObjects.GameStage.ChangeObjsToCoin();
        play_action = false;
        rigidbody.isKinematic = false;

        RunningRecorder.S.AddSkill(PlayerCharacter.CHR_Nene);
    }
    #endregion

    #region Personal Action - Type 3
    protected override void ExcutePersonalAction_Type3()
    {
        // Unlike CulPercent, this always uses level 1 and ignores the user's skill level.
        percent = GlobalFunctions.GetChrAddSkill(PlayerCharacter.CHR_Nene, 1);
        play_action = true;
    }

    protected void ExcutePersonalAction_Type3_End()
    {
        rigidbody.isKinematic = false;

        RunningRecorder.S.AddSkill(PlayerCharacter.CHR_Nene);
    }
    #endregion

    #region PlayAction_Callback
    void OnAniFinished(tk2dSpriteAnimator ani, tk2dSpriteAnimationClip c)
    {
        this.ani.AnimationCompleted -= OnAniFinished;
        switch (action_type)
        {
            case 1:
                ExcutePersonalAction_Type1_End();
                break;
            case 2:
                ExcutePersonalAction_Type2_End();
                break;
        }
    }

    /// <summary>
    /// Only the first event of the clip clears traps, because the handler removes itself before
    /// acting.
    /// </summary>
    void OnAniTrigger(tk2dSpriteAnimator ani, tk2dSpriteAnimationClip clip, int value)
    {
        this.ani.AnimationEventTriggered -= OnAniTrigger;

        Effect.PlayEffect_FeverLight(this.gameObject);
        GlobalObjects.GameStage.DestroyAllTraps(true);
    }
    #endregion
}
