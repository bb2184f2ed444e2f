/*
 * Moves the runner on every physics step. It steers the rigidbody sideways toward a target x,
 * which is the game's front x, or its starting x once the level ends. It snaps the runner onto the
 * ground line unless a hole lies under it, and otherwise applies its own gravity. A state enum and
 * flags carry the jump count and the invincibility and start-pose timers between FixedUpdate,
 * Update and the button and attack calls. Update ends the timed modes, and the warp state skips
 * normal motion until the stage has counted enough space steps.
 */
using UnityEngine;

/// <summary>
/// The player: he runs at player_front_x while the stage scrolls, jumps (twice at most) from the
/// jump button, falls onto the ground line or through a hole, loses a life a hit and holds the
/// attack and super modes. After the terminal he runs off to the right.
/// </summary>
public class PlayCharacterFSM : MonoBehaviour
{
    public enum PlayState
    {
        Idle,
        Run,
        InAir,
        FadeIN,
        Action,
        WarpToSpace,
    }

    public const float GRAVITY = 2400f;
    public const float JUMP_SPEED = 900f;
    public const float RUN_SPEED = 400f;

    public PlayState state = PlayState.Run;
    public int life = 3;
    public bool pushed_action, pushed_jumping, pushed_actionend;
    public bool attack_mode, super_mode, super_attack_mode, in_personal_fadein;
    public bool isLanding = true;
    // Hurt in this run (the unhurt mission).
    public bool damaged;
    public Vector3 init_pos;
    [System.NonSerialized]
    public Rigidbody cachedRigibody;
    [System.NonSerialized]
    public MagneticField centerG;
    [System.NonSerialized]
    public GameObject chrCore;
    [System.NonSerialized]
    public ChrInfo chrInfo = new ChrInfo();

    tk2dSpriteAnimator ani;
    BoxCollider body;
    BlinkSprite blink;
    bool use_gravity = true;
    /// <summary>
    /// Button jumps since the last landing; OnJumpButton refuses a third, and Land sets it back to
    /// zero.
    /// </summary>
    int jump_cnt;
    /// <summary>
    /// Time.time moments at which super mode and the start pose end; Update compares the clock
    /// against them.
    /// </summary>
    float super_end, fadein_end;

    public bool in_personal_action
    {
        get
        {
            return chrInfo.play_action;
        }
    }

    void Awake()
    {
        gameObject.tag = Tags.PLAYER;
        cachedRigibody = rigidbody;
        // Gravity is applied in FixedUpdate instead, so SetUseGravity can switch it off and it is
        // skipped while standing on the ground.
        cachedRigibody.useGravity = false;
        centerG = GetComponent<MagneticField>();
        blink = GetComponent<BlinkSprite>();
        ani = GetComponent<tk2dSpriteAnimator>();
        // Adds an empty looping clip named Run, the name that Start and Land later play.
        tk2dSpriteAnimationClip run = new tk2dSpriteAnimationClip();
        run.name = "Run";
        run.wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop;
        ani.clips.Add(run);
        body = GetComponent<BoxCollider>();
        // Both colliders are triggers, so overlaps are reported without the physics engine pushing
        // the player.
        body.isTrigger = true;
        body.center = new Vector3(0f, 60f, 0f);
        body.size = new Vector3(70f, 120f, 1f);
        chrCore = transform.Find("Core").gameObject;
        chrCore.tag = Tags.CORE;
        BoxCollider core = chrCore.GetComponent<BoxCollider>();
        core.isTrigger = true;
        core.center = new Vector3(0f, 50f, 0f);
        core.size = new Vector3(36f, 60f, 1f);
        // Starts on the ground line at the front x; init_pos keeps this spot as the target he runs
        // to once the level ends.
        transform.position = new Vector3(GlobalObjects.GameMain.player_front_x, Stage.GROUND_Y, 0f);
        init_pos = transform.position;
    }

    void Start()
    {
        ani.Play("Run");
    }

    void FixedUpdate()
    {
        if (state == PlayState.WarpToSpace)
        {
            Warp();
            return;
        }
        Vector3 pos = transform.position;
        Vector3 v = cachedRigibody.velocity;
        float tx = GamePlay.isLevelEnd ? init_pos.x : GlobalObjects.GameMain.player_front_x;
        v.x = 0f;
        // Under control lock the target is the current x, so no sideways running happens.
        if (chrInfo.control_lock)
        {
            tx = pos.x;
        }
        // Within one step's run distance he snaps to the target. With a 0.02 s step that distance
        // is 400 × 0.02 = 8 units, so a 5-unit gap closes at once, while a 20-unit gap sets a
        // speed of ±400.
        if (Mathf.Abs(tx - pos.x) <= RUN_SPEED * Time.fixedDeltaTime)
        {
            transform.position = pos = new Vector3(tx, pos.y, pos.z);
        }
        else
        {
            v.x = tx > pos.x ? RUN_SPEED : -RUN_SPEED;
        }
        // The ground catches him only while he is moving down or is still, his y is above 40 and
        // at most 100, and no hole lies at his x. Below 40 the catch no longer applies, so a
        // player who dropped into a hole keeps falling even past it.
        if (v.y <= 0f && pos.y <= Stage.GROUND_Y && pos.y > Stage.GROUND_Y - 60f
            && !GlobalObjects.GameStage.IsHole(pos.x))
        {
            transform.position = new Vector3(pos.x, Stage.GROUND_Y, pos.z);
            v.y = 0f;
            // Land runs on the step that reaches the ground, not on every step spent running along
            // it.
            if (!isLanding || state == PlayState.InAir)
            {
                Land();
            }
        }
        else
        {
            // Every step off the ground clears isLanding, so isFall and isUp with include_zero
            // count a zero vertical speed as airborne.
            isLanding = false;
            if (use_gravity)
            {
                v.y -= GRAVITY * Time.fixedDeltaTime;
            }
            if (state == PlayState.Run)
            {
                state = PlayState.InAir;
            }
        }
        cachedRigibody.velocity = v;
        // Dropping below -200 ends the run as a loss.
        if (pos.y < -200f)
        {
            GlobalObjects.GameMain.EndRun(false);
        }
    }

    void Land()
    {
        isLanding = true;
        jump_cnt = 0;
        if (state == PlayState.InAir)
        {
            state = PlayState.Run;
            PlayAni("Run");
        }
    }

    void Update()
    {
        if (super_mode && Time.time >= super_end)
        {
            DeactiveSuperMode();
        }
        // Once the one-second start pose is over, running and scrolling resume together.
        if (state == PlayState.FadeIN && Time.time >= fadein_end)
        {
            state = PlayState.Run;
            in_personal_fadein = false;
            GamePlay.StartScroll();
            PlayAni("Run");
        }
        if (state != PlayState.WarpToSpace)
        {
            // The body trigger is on only while items may be taken; during the warp, Warp switches
            // it.
            body.enabled = CanGetItems();
        }
    }

    // Himawari and the mask take nothing on their dash out.
    bool CanGetItems()
    {
        Action_Himawari h = GetComponent<Action_Himawari>();
        Action_ShinChan_ActionMask m = GetComponent<Action_ShinChan_ActionMask>();
        return (h == null || !h.enabled || h.CheckEnable_GetCoin())
            && (m == null || !m.enabled || m.CheckEnable_GetCoin());
    }

    // Skills play their own clips.
    void PlayAni(string name)
    {
        if (!chrInfo.play_action && !chrInfo.control_lock && !attack_mode)
        {
            ani.Play(name);
        }
    }

    public void OnJumpButton(bool down)
    {
        pushed_jumping = down;
        // A release only records the held state; a press jumps while fewer than two button jumps
        // have been made since landing.
        if (!down || chrInfo.control_lock || GamePlay.interupt_jump || jump_cnt >= 2
            || state == PlayState.FadeIN || state == PlayState.WarpToSpace)
        {
            return;
        }
        Jump(JUMP_SPEED, true);
    }

    // by_user: the jump button's, counted for the double jump.
    public void Jump(float speed, bool by_user)
    {
        // The vertical speed is set, not added, so a second jump starts at full speed however fast
        // he was falling.
        cachedRigibody.velocity = new Vector3(cachedRigibody.velocity.x, speed, 0f);
        isLanding = false;
        if (by_user)
        {
            // Stomp bounces pass false and are not counted, so the jump limit is unchanged after a
            // stomp.
            jump_cnt++;
        }
        if (state == PlayState.Run)
        {
            state = PlayState.InAir;
        }
        PlayAni("JumpUp");
    }

    public bool isFall(bool include_zero)
    {
        return cachedRigibody.velocity.y < 0f || (include_zero && !isLanding && cachedRigibody.velocity.y == 0f);
    }

    public bool isUp(bool include_zero)
    {
        return cachedRigibody.velocity.y > 0f || (include_zero && !isLanding && cachedRigibody.velocity.y == 0f);
    }

    // A stomp: the player bounces.
    public void Attack()
    {
        Jump(chrInfo.GetJumpSpeed_Attack(), false);
        RunningRecorder.S.kill_cnt++;
        ChrSoundManager.S.Play(GlobalObjects.GameMain.playerChar, ChrSndType.SND_ATTACK);
    }

    // A hit from below: the player drops back.
    public void AttackUpHit()
    {
        // A fixed downward speed of 200 replaces any upward speed.
        cachedRigibody.velocity = new Vector3(cachedRigibody.velocity.x, -200f, 0f);
        RunningRecorder.S.kill_cnt++;
        ChrSoundManager.S.Play(GlobalObjects.GameMain.playerChar, ChrSndType.SND_ATTACK);
    }

    public void SetDamaged()
    {
        // A hit in super mode changes nothing, not even the damaged flag.
        if (super_mode)
        {
            return;
        }
        damaged = true;
        life--;
        ChrSoundManager.S.Play(GlobalObjects.GameMain.playerChar, ChrSndType.SND_DAMAGE);
        if (life <= 0)
        {
            GlobalObjects.GameMain.EndRun(false);
        }
        else
        {
            // A hit he survives gives two seconds of blinking invincibility.
            ActiveSuperMode(true, false, 2f);
        }
    }

    public void ResetPos(Transform t)
    {
        transform.position = new Vector3(t.position.x, transform.position.y, transform.position.z);
    }

    // Nothing hurts in super mode; blink shows it, effect adds the fever light.
    public void ActiveSuperMode(bool blink, bool effect = false, float duration = 2f)
    {
        super_mode = true;
        // Calling this again restarts the timer from now; it does not add to the time left.
        super_end = Time.time + duration;
        this.blink.start_blink = blink;
        if (effect)
        {
            Effect.PlayEffect_FeverLight(gameObject);
        }
    }

    public void DeactiveSuperMode()
    {
        super_mode = false;
        blink.start_blink = false;
        // During the warp the renderer stays hidden until Warp shows it again.
        if (state != PlayState.WarpToSpace)
        {
            renderer.enabled = true;
        }
    }

    // The start pose: the scroll waits a second.
    public void ChangeToStartAction()
    {
        state = PlayState.FadeIN;
        in_personal_fadein = true;
        fadein_end = Time.time + 1f;
        GamePlay.StopScroll();
        PlayAni("start");
        ChrSoundManager.S.Play(GlobalObjects.GameMain.playerChar, ChrSndType.SND_START);
    }

    // The mask item runs the mask's dash whatever the character; his own skill waits.
    public void ChangeToActionMask()
    {
        Action_ShinChan_ActionMask mask = GetComponent<Action_ShinChan_ActionMask>();
        if (mask == null)
        {
            mask = gameObject.AddComponent<Action_ShinChan_ActionMask>();
        }
        // The character's own action component is disabled while the mask component runs.
        GlobalObjects.GameMain.chrAction.enabled = false;
        mask.enabled = true;
        GlobalObjects.GameMain.mask_on = true;
        SoundManager.S.PlaySnd(SoundID.SND_ACTION_MASK, false, 1f, 1f);
        mask.DoAction(1);
    }

    public void ActiveRobo()
    {
        // Six seconds of invincibility with the fever light but no blinking.
        ActiveSuperMode(false, true, 6f);
    }

    public void SetUseGravity(bool use)
    {
        use_gravity = use;
    }

    public void Hide()
    {
        renderer.enabled = false;
        body.enabled = false;
        chrCore.collider.enabled = false;
    }

    // In space the stage races by for three seconds (Stage counts its 50 steps a second).
    void Warp()
    {
        cachedRigibody.velocity = Vector3.zero;
        // Each step the player is held still until the stage has counted 150 warp steps.
        if (GlobalObjects.GameStage.stage_space_cnt < 150)
        {
            return;
        }
        // Afterwards he drops in from height 400 at the front x, with holes cleared, collisions
        // and the camera restored and the state set to InAir.
        GamePlay.boss_mode = false;
        GlobalObjects.GameStage.FillStageHoles();
        transform.position = new Vector3(GlobalObjects.GameMain.player_front_x, 400f, 0f);
        chrInfo.control_lock = false;
        renderer.enabled = true;
        body.enabled = true;
        chrCore.collider.enabled = true;
        GlobalObjects.GameMain.enable_update_camera = true;
        state = PlayState.InAir;
        PlayAni("JumpDown");
    }
}
