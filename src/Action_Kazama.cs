/*
 * Runs three trap-clearing attacks. Each type stops scrolling, plays its own attack clip and
 * subscribes OnAniFinished, which calls the matching end routine. Types 1 and 2 also subscribe
 * OnAniTrigger, which on the clip's first event clears all traps with a heart effect. Each end
 * routine destroys one trap found near the character, with a search value that grows by 100 from
 * type 1 to type 3. It then resumes running and scrolling and records the skill use.
 */
using UnityEngine;

public class Action_Kazama : ChrAction {

    private float start_action_time;

    #region Personal Action - Type 1
    protected override void ExcutePersonalAction_Type1()
    {
        ani.AnimationCompleted += OnAniFinished;
        ani.AnimationEventTriggered += OnAniTrigger;

        play_action = true;
        GamePlay.StopScroll();
        ani.Play("attack_type0");

        Effect.PlaySound("SND_ATTACK_SW");
    }

    /// <summary>
    /// Type 1 also turns stage objects into coins and sets buff_to_coin, which types 2 and 3 do
    /// not.
    /// </summary>
    protected void ExcutePersonalAction_Type1_End()
    {
        // FindTraps may return null when nothing is in range, so the destroy and its sound are
        // skipped then.
        GameObject trap = GlobalObjects.GameStage.FindTraps(this.transform.position, 170);
		if (trap != null) {

			Effect.PlaySound("SND_SHIN_ATTACK");
            trap.GetComponent<StageObject>().DestroySelf(false);
        }

        GlobalObjects.GameStage.ChangeObjsToCoin();
        GamePlay.stage_buff.buff_to_coin = true;
        ani.Play("Run");
        GamePlay.StartScroll();

        RunningRecorder.S.AddSkill(PlayerCharacter.CHR_Kazama);

        play_action = false;
    }
    #endregion

    #region Personal Action - Type 2
    protected override void ExcutePersonalAction_Type2()
    {
        ani.AnimationCompleted += OnAniFinished;

        play_action = true;
        GamePlay.StopScroll();
        ani.Play("attack_type1");
        // This handler is added after the clip has started, unlike type 1, where it is added
        // before Play.
        ani.AnimationEventTriggered += OnAniTrigger;
    }

    protected void ExcutePersonalAction_Type2_End()
    {
        GameObject trap = GlobalObjects.GameStage.FindTraps(this.transform.position, 270);
        if (trap != null)
            trap.GetComponent<StageObject>().DestroySelf(false);
        ani.Play("Run");
        GamePlay.StartScroll();

        RunningRecorder.S.AddSkill(PlayerCharacter.CHR_Kazama);

        play_action = false;
    }
    #endregion

    #region Personal Action - Type 3
    protected override void ExcutePersonalAction_Type3()
    {
        ani.AnimationCompleted += OnAniFinished;
        play_action = true;
        GamePlay.StopScroll();
        ani.Play("attack_type2");
    }

    protected void ExcutePersonalAction_Type3_End()
    {
        GameObject trap = GlobalObjects.GameStage.FindTraps(this.transform.position, 370);
        if (trap != null)
            trap.GetComponent<StageObject>().DestroySelf(false);
        ani.Play("Run");
        GamePlay.StartScroll();

        RunningRecorder.S.AddSkill(PlayerCharacter.CHR_Kazama);

        play_action = false;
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
            case 3:
                ExcutePersonalAction_Type3_End();
                break;
        }
    }

    /// <summary>
    /// Unsubscribes at once, so only the first event in a clip clears traps, even if the clip fires
    /// several events.
    /// </summary>
    void OnAniTrigger(tk2dSpriteAnimator ani, tk2dSpriteAnimationClip clip, int value)
    {
        this.ani.AnimationEventTriggered -= OnAniTrigger;

        Effect.PlayEffect_Heart(this.gameObject);
        GlobalObjects.GameStage.DestroyAllTraps(true);
    }
    #endregion
}
