/*
 * Runs this character's trap attack. Only type 2 does work on activation: it stops scrolling,
 * plays "attack_type1" and at once destroys one trap found with a search value of 70. When the
 * clip completes, OnAniFinished restores running and scrolling. Update also holds timers that end
 * type 1 after 1 second and type 3 after 2 seconds while play_action is set.
 */
using UnityEngine;

public class Action_Musasabi : ChrAction
{
    float start_action_time;

    void Start()
    {

    }

    void Update()
    {
        if (!play_action)
            return;
        // Both timers measure from start_action_time, which is not set in this file.
        if (action_type == 1)
        {
            if (Time.time - start_action_time >= 1f)
                ExcutePersonalAction_Type1_End();
        }
        else if (action_type == 3)
        {
            if (Time.time - start_action_time >= 2f)
                ExcutePersonalAction_Type3_End();
        }
    }

    #region Personal Action - Type 1
    protected override void ExcutePersonalAction_Type1()
    {
    }

    protected void ExcutePersonalAction_Type1_End()
    {

        RunningRecorder.S.AddSkill(PlayerCharacter.CHR_Shin_Musasabi);
    }
    #endregion

    #region Personal Action - Type 2
    protected override void ExcutePersonalAction_Type2()
    {
        ani.AnimationCompleted += OnAniFinished;

        play_action = true;
        GamePlay.StopScroll();
        ani.Play("attack_type1");

        // The trap is destroyed as the attack starts, not when the clip ends. DestroySelf is
        // called with true here, unlike Kazama's end routines, which pass false.
        GameObject trap = GlobalObjects.GameStage.FindTraps(this.transform.position, 70);
        if (trap != null)
            trap.GetComponent<StageObject>().DestroySelf(true);
    }

    protected void ExcutePersonalAction_Type2_End()
    {
        ani.Play("Run");
        GamePlay.StartScroll();

        RunningRecorder.S.AddSkill(PlayerCharacter.CHR_Shin_Musasabi);

        // Clearing play_action stops Update's timer branches for this object.
        play_action = false;
    }
    #endregion

    #region Personal Action - Type 3
    protected override void ExcutePersonalAction_Type3()
    {
    }

    protected void ExcutePersonalAction_Type3_End()
    {
        RunningRecorder.S.AddSkill(PlayerCharacter.CHR_Shin_Musasabi);
    }
    #endregion

    #region PlayAction_Callback
    /// <summary>
    /// Case 1 does nothing, and type 3 has no case, so only type 2 ends through the animation.
    /// </summary>
    void OnAniFinished(tk2dSpriteAnimator ani, tk2dSpriteAnimationClip c)
    {
        this.ani.AnimationCompleted -= OnAniFinished;
        switch (action_type)
        {
            case 1:
                break;
            case 2:
                ExcutePersonalAction_Type2_End();
                break;
        }
    }
    #endregion
}
