/*
 * Gives the character a barrier buff and a timed barrier countdown. Start works out the skill
 * scaling and turns the barrier on half a second later. Once SetBerrierTime has been called,
 * Update shows a countdown of max*percent whole seconds and sets the barrier again when it reaches
 * zero. Action types 1 and 2 stop scrolling and play an attack clip, and OnAniFinished ends both
 * through ExcutePersonalAction_Type1_End. OnDestroy drops the barrier and hides the timer.
 */
using UnityEngine;
using System.Collections;

public class Action_Bochan : ChrAction
{
    private const float BERRIER_ACTION_MAX_TIME = 10f;

    private bool startBerrier = false;
    private float start_action_time;
	private Effect eft;
    private float percent = 1;
    /// <summary>
    /// Starts at 10 seconds, but CulPercent overwrites it with the character table's skillmax
    /// before any timing uses it.
    /// </summary>
    private float max = BERRIER_ACTION_MAX_TIME;

    /// <summary>
    /// Runs as a coroutine, so the barrier flag is only set after the 0.5 second wait and after
    /// CulPercent has filled percent and max.
    /// </summary>
    IEnumerator Start()
    {
        CulPercent();
        yield return new WaitForSeconds(0.5f);
        GamePlay.stage_buff.buff_barrier = true;
    }

    void Update()
    {
        if (!startBerrier)
            return;

        // Both sides are truncated to whole seconds, so the barrier re-arms for the whole second
        // in which the elapsed time reaches the limit. With max 10 and percent 1, it fires for
        // elapsed 10.0 to 10.99, and at elapsed 3.7 the timer shows 10 - 3 = 7.
        if ((int)(Time.fixedTime - start_action_time) - (int)(max * percent) == 0)
        {
            startBerrier = false;
            PlayUIManager.S.ShowTimer(false);
            GamePlay.stage_buff.buff_barrier = true;
        }
        else
            PlayUIManager.S.UpdateTimer((int)(max * percent) - (int)(Time.fixedTime - start_action_time));
    }

    /// <summary>
    /// PlayUIManager.S is null-checked because the UI singleton may already be gone when this
    /// object is destroyed.
    /// </summary>
    void OnDestroy()
    {
        startBerrier = false;
        GamePlay.stage_buff.buff_barrier = false;
        if (PlayUIManager.S != null)
            PlayUIManager.S.ShowTimer(false);
    }

    /// <summary>
    /// Update does nothing until this is called, and the countdown is measured from the moment of
    /// this call.
    /// </summary>
    public void SetBerrierTime()
    {
        startBerrier = true;
        start_action_time = Time.time;
    }

    /// <summary>
    /// Uses skill level 1 when the user has no data for this character. The scaled percent then
    /// multiplies the table's skillmax into the countdown length.
    /// </summary>
    void CulPercent()
    {
        int level = 1;
        CharacterData data = UserData.Instance.FindCharacter(PlayerCharacter.CHR_Bochan);
        if (data != null)
        {
            level = data.skillLevel;
        }

        percent = GlobalFunctions.GetChrAddSkill(PlayerCharacter.CHR_Bochan, level);
        max = CharacterManager.S.dic[500].skillmax;
    }

    #region Personal Action - Type 1
    /// <summary>
    /// AnimationCompleted is subscribed here and removed again in OnAniFinished, so each activation
    /// finishes exactly once when the clip ends.
    /// </summary>
    protected override void ExcutePersonalAction_Type1()
    {
        CulPercent();

        play_action = true;

        ani.AnimationCompleted += OnAniFinished;

        GamePlay.stage_buff.buff_barrier = true;
        GamePlay.StopScroll();
        ani.Play("attack_type0");
    }

    /// <summary>
    /// Clears traps and turns stage objects into coins, then resumes running and scrolling. It
    /// releases the rigidbody by setting isKinematic to false.
    /// </summary>
    protected void ExcutePersonalAction_Type1_End()
    {
        Effect.PlayEffect_FeverLight(this.gameObject);
        GlobalObjects.GameStage.DestroyAllTraps(false);
        GlobalObjects.GameStage.ChangeObjsToCoin();
        GamePlay.stage_buff.buff_barrier = true;
        ani.Play("Run");
        GamePlay.StartScroll();

        RunningRecorder.S.AddSkill(PlayerCharacter.CHR_Bochan);

        play_action = false;
        rigidbody.isKinematic = false;
    }
    #endregion

    #region Personal Action - Type 2
    protected override void ExcutePersonalAction_Type2()
    {
        CulPercent();

        play_action = true;

        ani.AnimationCompleted += OnAniFinished;

        GamePlay.stage_buff.buff_barrier = true;
        GamePlay.StopScroll();
        ani.Play("attack_type0");
    }

    /// <summary>
    /// Reached only through Cancel. It resets the attack and super-mode flags before calling
    /// ActiveSuperMode(true).
    /// </summary>
    protected void ExcutePersonalAction_Type2_End()
    {
        if (eft != null)
            Destroy(eft.gameObject);
        GlobalObjects.GameMain.playFSM.DeactiveSuperMode();
        GlobalObjects.GameMain.playFSM.attack_mode = false;
        GlobalObjects.GameMain.playFSM.super_attack_mode = false;
        play_action = false;
        GamePlay.stage_buff.buff_barrier = true;
        GlobalObjects.GameMain.playFSM.ActiveSuperMode(true);

        RunningRecorder.S.AddSkill(PlayerCharacter.CHR_Bochan);
    }
    #endregion

    #region Personal Action - Type 3
    protected override void ExcutePersonalAction_Type3()
    {
    }

    protected void ExcutePersonalAction_Type3_End()
    {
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
            // Action type 2 also finishes through the Type 1 end routine, so traps are cleared and
            // scrolling resumes the same way.
            case 2:
                ExcutePersonalAction_Type1_End();
                break;
            case 3:
                ExcutePersonalAction_Type3_End();
                break;
        }
    }

    /// <summary>
    /// Only action type 2 has a cancel path here, and any other type is only logged.
    /// </summary>
    public override void Cancel()
    {
        GlobalFunctions.Log("Try: Cancel Action " + action_type);
        if (action_type == 2)
            ExcutePersonalAction_Type2_End();
    }
    #endregion
}
