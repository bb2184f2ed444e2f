/*
 * Reacts to the player touching a stage object (coin, score item, power-up item, enemy, trap, flag
 * or terminal) and removes the object when it is used up or scrolls off screen. Collisions enter
 * through OnTriggerEnter: colliders tagged "Core" go to CheckCoreCollider for damage, barrier and
 * stomp handling, and colliders tagged "Player" go to the item branches, which update score,
 * coins, RunningRecorder counters, stage buffs, endless-mode task counts, level end, the space
 * warp and the bonus letters. Removal is routed through AutoDestroy, which hands enemies, traps
 * and recyclable items back to GameObjPool and destroys anything else. CreateCoin, CreateCoinPro
 * and CreateBonusCoins take objects from the same pool and turn them into COIN15 coins worth 4
 * points. Start must run before any trigger, because it fills in ani and gameCtrl, which later
 * code reads.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StageObject : MonoBehaviour {
    /// <summary>
    /// Every branch below is chosen by this value, and setting it to NONE (as DestroySelf does)
    /// makes OnTriggerEnter ignore further touches.
    /// </summary>
    public StageObjectType objType = StageObjectType.COIN1;
    /// <summary>
    /// A value above 0 ties a score item to an entry in the parent StagePart's item_groups and
    /// item_bonus_groups; 0 means the item belongs to no group.
    /// </summary>
    public int group_id;

    public int point = 1;

    tk2dSpriteAnimator ani;
    GameMainFSM gameCtrl;
    float limit_x;

    private Transform _cachedTransform;
    /// <summary>
    /// Looks up transform once on first access, so the per-step FixedUpdate check reuses the stored
    /// reference.
    /// </summary>
    public Transform cachedTransform {
        get {
            if (_cachedTransform == null) {
                _cachedTransform = transform;
            }
            return _cachedTransform;
        }
    }

    void Start() {
        ani = GetComponent<tk2dSpriteAnimator>();
        gameCtrl = GlobalObjects.GameMain;

        // When any clip on this object finishes, the object is removed, except for TRAP_JUMP and
        // SCORE10_6, which stay after an animation ends (SCORE10_6 plays a second-stage clip when
        // picked up).
        ani.AnimationCompleted = delegate(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2) {
            if (objType != StageObjectType.TRAP_JUMP && objType != StageObjectType.SCORE10_6)
                AutoDestroy(this);
        };

        limit_x = Stage.limit_min_x;
    }

    void FixedUpdate() {
        // Runs every physics step, and any object whose x has reached the camera's left edge is
        // removed, except NOTDESTROY.
        if (cachedTransform.position.x <= GameCamera.S.left && objType != StageObjectType.NOTDESTROY) {
            AutoDestroy(this);
        }
    }

    /// <summary>
    /// Enemies and traps go back to the trap pool, recyclable items to the stage-object pool, and
    /// anything else is destroyed outright. TRAP_FLOAT has its GameObject destroyed and is also
    /// handed to the trap pool.
    /// </summary>
    private void AutoDestroy(StageObject obj) {        
        if (GamePlay.isEnemy(objType) || GamePlay.isTrap(objType)) {
            if (objType == StageObjectType.TRAP_FLOAT)
                Destroy(obj.gameObject);
            GameObjPool.S.DestroyTrapObj(gameObject);
        } else if (GamePlay.isRecycleItem(objType)) {
            GameObjPool.S.DestroyStageObj(this);
        } else {
            Destroy(obj.gameObject);
        }
    }

    //debug***************************
    [ContextMenu("cul")]
    public void dis() {
        Vector3 chr = GlobalObjects.GameMain.playFSM.transform.position;
        Vector2 dis = chr - transform.position;
    }
    //debug***************************

    private PlayCharacterFSM GetCharacter(Collider other) {        
        // Returns null for any collider not tagged "Player", which makes OnTriggerEnter stop
        // early.
        if (other.CompareTag("Player")) {
            return other.GetComponent<PlayCharacterFSM>();
        }
        return null;
    }

    void OnTriggerEnter( Collider other ) {
        // Touches from the player's core are handled as hits (damage, barrier, stomp) and never as
        // pickups, so they are split off before the item logic.
        if (other != null && other.CompareTag("Core")) { 
            CheckCoreCollider(other);
            return;
        }
        
        GamePlayer player = GlobalObjects.GamePlayer;
        PlayCharacterFSM character = GetCharacter(other);
        if (player == null || character == null) return;

        // NONE marks an object that has already been consumed, so a second overlap in the same
        // frame does nothing.
        if (objType == StageObjectType.NONE) return;

        // While the character is fading in, in the Action state or in a pushed action, only
        // destroyable items, skill items, FLAG and TERMINAL react. For example, a plain coin
        // touched during Action is ignored and stays on the stage.
        if (character.state == PlayCharacterFSM.PlayState.FadeIN 
            || character.state == PlayCharacterFSM.PlayState.Action
            || character.pushed_action) {
            if (!GamePlay.isDestroyableItem(objType) && !GamePlay.isSkillItem(objType) && objType != StageObjectType.FLAG && objType != StageObjectType.TERMINAL) {
                return;
            }
        }

        // The sound and the table score below come before the branch checks, so they still apply
        // when a later branch returns early, such as SCORE10_6 with a non-default character or a
        // blocked space warp.
        SoundManager.S.PlaySnd(objType, false, 1f, 1f);

        PlayerCharacter chr_id = GlobalObjects.GameMain.playerChar;
        
        // The score comes from the StageitemManager table keyed by the type's int value, and types
        // missing from the table add no score here.
        if (StageitemManager.S.dic.ContainsKey((int)objType)) {
            player.AddScore(StageitemManager.S.dic[(int)objType].score);
        }

        if (GamePlay.isCoinItem(objType)) {
            // One coin is added for each pickup, whatever the object's point value is.
            player.AddCoin(1);
            Effect.PlayParticle_GetItem(this.transform.position);
        }
        else if (GamePlay.isScoreItem(objType)) {
            if (objType == StageObjectType.SCORE10_6) {
                // Only CHR_DEFAULT can use SCORE10_6. Other characters return here, so the object
                // is not removed.
                if (GlobalObjects.GameMain.playerChar != PlayerCharacter.CHR_DEFAULT) {
                    return;
                }
                RunningRecorder.S.shin_cloth ++;
                ani.Play(AnimationID.GetScoreObjAniName(StageObjectType.SCORE10_6)); //2阶段动作
            }

            // The type checks below are separate ifs, so a type that matches more than one
            // predicate is counted in each matching tally.
            RunningRecorder.S.get_score_item_cnt++;
            
            if (GamePlay.isCandyItem(objType)) {
                RunningRecorder.S.AddCandy(chr_id, 1);

                if (TaskMgr.S.taskModel.type == TaskType.ENDLESS_CANDY && GameApp.gameMode == GameMode.EndlessMode) {
                    UserData.Instance.exData.AddMemoryTaskCnt();
                }
            }
            if (GamePlay.isSweetItem(objType)) {
                RunningRecorder.S.AddSweet(chr_id, 1);
            }
            if (GamePlay.isCakeItem(objType)) {
                if (TaskMgr.S.taskModel.type == TaskType.ENDLESS_CAKE && GameApp.gameMode == GameMode.EndlessMode) {
                    UserData.Instance.exData.AddMemoryTaskCnt();
                }
            }

            if (objType == StageObjectType.SCORE10_1) {
                RunningRecorder.S.AddStrawberry(chr_id, 1);
            }
            if (objType == StageObjectType.SCORE10_2) {
                RunningRecorder.S.AddChocolate(chr_id, 1);
            }
            if (objType == StageObjectType.SCORE10_7) {
                RunningRecorder.S.AddFloatStar(chr_id, 1);
            }
            if (objType == StageObjectType.SCORE10_9) {
                RunningRecorder.S.AddSilverStar(chr_id, 1);
            }
            if (objType == StageObjectType.SCORE10_8) {
                RunningRecorder.S.AddGoldStar(chr_id, 1);
            }

            Effect.PlayParticle_GetItem2(this.transform.position);

            // Each pickup lowers the remaining count of its group in the parent StagePart. For
            // example, in a group of 5, the fifth pickup takes the count from 1 to 0, and GetBonus
            // is paid with that group's bonus. This requires the parent to carry a StagePart.
            if (group_id > 0) {
                StagePart sp = transform.parent.GetComponent<StagePart>();
                sp.item_groups[group_id]--;

                if (sp.item_groups[group_id] <= 0) {
                    player.GetBonus(sp.item_bonus_groups[group_id]);
                }
            }
        }
        else if (objType == StageObjectType.ITEM_MAGNETIC) {
            RunningRecorder.S.get_item_cnt ++;
                        
            GamePlay.stage_buff.buff_mag = true;

            // The endless item task counts a pickup only when the task's para2 holds this exact
            // item type. The same test repeats in each item branch below.
            if (GameApp.gameMode == GameMode.EndlessMode 
                && TaskMgr.S.taskModel.type == TaskType.ENDLESS_ITEM 
                && TaskMgr.S.taskModel.para2 == (int)objType) {
                    UserData.Instance.exData.AddMemoryTaskCnt();
            }
        }
        else if (objType == StageObjectType.ITEM_HAMMER) {
            RunningRecorder.S.get_item_cnt ++;
                        
            // The hammer fills the stage holes at once, and it also sets the hammer buff.
            GlobalObjects.GameStage.FillStageHoles();

            GamePlay.stage_buff.buff_hammer = true;
            if (GameApp.gameMode == GameMode.EndlessMode 
                && TaskMgr.S.taskModel.type == TaskType.ENDLESS_ITEM 
                && TaskMgr.S.taskModel.para2 == (int)objType) {
                    UserData.Instance.exData.AddMemoryTaskCnt();
            }
        }
        else if (objType == StageObjectType.ITEM_BARRIER) {
            RunningRecorder.S.AddBarrier( chr_id, 1 );
            RunningRecorder.S.get_item_cnt ++;
                        
            GamePlay.stage_buff.buff_barrier = true;

            if (GameApp.gameMode == GameMode.EndlessMode 
                && TaskMgr.S.taskModel.type == TaskType.ENDLESS_ITEM 
                && TaskMgr.S.taskModel.para2 == (int)objType) {
                    UserData.Instance.exData.AddMemoryTaskCnt();
            }
        }
        else if (objType == StageObjectType.ITEM_ACTION_MASK) {
            // If the action mask is already active, this pickup changes nothing, but the object is
            // still removed at the end of the method.
            if (!GamePlay.IsActionMask()) {
                GlobalObjects.GameMain.actiontype = ActionType.ACTION_ITEM;
                RunningRecorder.S.AddActions(chr_id, 1);
                RunningRecorder.S.get_item_cnt ++;
                // During attack or super attack mode the transformation is skipped, although
                // actiontype and the counters are still updated.
                if (!gameCtrl.playFSM.attack_mode && !gameCtrl.playFSM.super_attack_mode) {
                    character.ChangeToActionMask();
                }

                if (GameApp.gameMode == GameMode.EndlessMode 
                    && TaskMgr.S.taskModel.type == TaskType.ENDLESS_ITEM 
                    && TaskMgr.S.taskModel.para2 == (int)objType) {
                    UserData.Instance.exData.AddMemoryTaskCnt();
                }
            }
        }
        else if (objType == StageObjectType.ITEM_ROBO && !GamePlay.IsActionMask()) {
            RunningRecorder.S.get_item_cnt ++;
            if (!gameCtrl.playFSM.attack_mode && !gameCtrl.playFSM.super_attack_mode) {
                character.ActiveRobo();
            }

            if (GameApp.gameMode == GameMode.EndlessMode 
                && TaskMgr.S.taskModel.type == TaskType.ENDLESS_ITEM 
                && TaskMgr.S.taskModel.para2 == (int)objType) {
                UserData.Instance.exData.AddMemoryTaskCnt();
            }
        }
        else if (objType == StageObjectType.ITEM_BARRIER3) {
            GamePlay.stage_buff.buff_barrier3 = true;

            if (GameApp.gameMode == GameMode.EndlessMode 
                && TaskMgr.S.taskModel.type == TaskType.ENDLESS_ITEM 
                && TaskMgr.S.taskModel.para2 == (int)objType) {
                    UserData.Instance.exData.AddMemoryTaskCnt();
            }
        }
        else if (objType == StageObjectType.TERMINAL) {            
            GamePlay.interupt_jump = true;            
            if (!GlobalObjects.GameMain.isActionMask()) {
                GamePlay.StopScroll();
            }
            // Pushes the character's start x 1000 units forward and marks the level as ended.
            // Scrolling stops only when no action mask is active.
            gameCtrl.playFSM.init_pos.x += 1000f;
            GamePlay.isLevelEnd = true;
        }
        else if (objType == StageObjectType.FLAG) {
            if (GlobalObjects.GameMain.isActionMask()) {
                gameCtrl.playFSM.state = PlayCharacterFSM.PlayState.Idle;
            }            
            // The flag becomes the new start position. The character is stopped, put back into its
            // start action, and the level-end flag is cleared before the quest check runs.
            gameCtrl.playFSM.init_pos.x = transform.position.x;

            gameCtrl.playFSM.cachedRigibody.velocity = Vector3.zero;
            gameCtrl.playFSM.ChangeToStartAction();
            GamePlay.isLevelEnd = false;
            GlobalObjects.GameMain.GetComponent<Quest>().QuestMisson(2.6f);
        }
        else if (objType == StageObjectType.TRAP_FLY_TO_SPACE || objType == StageObjectType.TRAP_FLY_TO_SPACE_BOSS) {
            // The warp is refused during the action mask, attack modes or a personal action. It
            // returns before the removal step, so the trap stays and can trigger again.
            if (gameCtrl.isActionMask() 
                || gameCtrl.playFSM.attack_mode 
                || gameCtrl.playFSM.super_attack_mode 
                || gameCtrl.playFSM.in_personal_action)
                return;
            
            if (objType == StageObjectType.TRAP_FLY_TO_SPACE_BOSS) {
                // Boss mode, the boss assets, the boss AI and the shuttle are set up before the
                // character is hidden and the warp state is entered.
                GamePlay.boss_mode = true;

                BossManager.S.LoadSpaceBossAsset();
                BossAI.S.Init();
                Shuttle.S.Init();
            }

            gameCtrl.playFSM.state = PlayCharacterFSM.PlayState.Idle;
            gameCtrl.enable_update_camera = false;
            GlobalObjects.GameStage.stage_space_cnt = 0;
            character.SetUseGravity(true);
            character.chrInfo.control_lock = true;
            character.Hide();
            // The collider is disabled and the object renamed so the warp fires only once. The
            // return below keeps the object alive, because AutoDestroy is never reached.
            collider.enabled = false;
            gameObject.name = "SPACE_SHIP";

            gameCtrl.playFSM.state = PlayCharacterFSM.PlayState.WarpToSpace;

            if (GameApp.gameMode == GameMode.EndlessMode && TaskMgr.S.taskModel.type == TaskType.ENDLESS_SPACE) {
                UserData.Instance.exData.AddMemoryTaskCnt();
            }
            return;
        }
        else if (GamePlay.isLetterItem(objType)) { 
            // Letters are ignored during fever mode, although their sound and table score have
            // already applied.
            if (GlobalObjects.GameMain.isFeverMode()) return;

            if (GlobalObjects.GameStage.bonus_letter_status.ContainsKey(objType)) {
                GlobalObjects.GameStage.bonus_letter_status[objType] = true;
            }

            bool fv_flag = true;
            // The keys are copied to a list because values are assigned while looping, which a
            // live enumeration of the dictionary does not allow. fv_flag stays true only if every
            // letter has been collected, and it also stays true when the dictionary is empty.
            List<StageObjectType> keys = new List<StageObjectType>(GlobalObjects.GameStage.bonus_letter_status.Keys);
            for (int i=0; i<keys.Count; i++) {
                fv_flag = fv_flag && GlobalObjects.GameStage.bonus_letter_status[keys[i]];
            }

            if (fv_flag) {
                RunningRecorder.S.ferver_cnt ++;
                // Once all letters are collected, the fever count goes up, 10000 is added to the
                // fever gauge, and every letter is reset to uncollected so the set can be gathered
                // again.
                GlobalObjects.GamePlayer.AddFeverGauge(10000);
                for (int i=0; i<keys.Count; i++) {
                    GlobalObjects.GameStage.bonus_letter_status[keys[i]] = false;
                }
            }
        }
        else {
            // For any other type, a Player-tagged touch only matters when an enemy is hit while
            // the character is falling: the character is optionally recentred, bounces and bursts
            // coins. The branch always returns, so such objects are never removed here.
            if (character!= null && GamePlay.isEnemy(objType) && character.isFall(false)) {
                if (character.chrInfo.GetCheckToCenter()) {
                    GlobalObjects.GameMain.playFSM.ResetPos(transform);
                }
                character.Attack();
                CreateCoinPro(gameObject, true, true);
            } 
            return;
        }

        // Pickups that reach this point are removed unless CheckNotDestroy exempts their type.
        if (!GamePlay.CheckNotDestroy(objType)) {
            AutoDestroy(this);
        }
    }

    /// <summary>
    /// Turns a removable object into a COIN15 worth 4 points and re-enables its animator. The
    /// "coin_5" clip plays only if the library has it.
    /// </summary>
    public void ChangeCoin() {
        if (GamePlay.CheckNotDestroy(objType)) return;
        objType = StageObjectType.COIN15;
        tk2dSpriteAnimator ani = GetComponent<tk2dSpriteAnimator>();
        ani.enabled = true;
        if (ani.GetClipIdByName("coin_5") != -1) {
            ani.Play("coin_5");
        }
        point = 4;
    }

    /// <summary>
    /// The barrier absorbs one hit: the buff is cleared, the obstacle is destroyed with the plain
    /// effect, and the player gets 3 seconds of super mode. Bochan also has its barrier timer set.
    /// </summary>
    void OnBerrierBreak() {
        GamePlay.stage_buff.buff_barrier = false;
        DestroySelf(false);
        SoundManager.S.PlaySnd("barrierbreak", false, 1f, 1f);
        gameCtrl.playFSM.ActiveSuperMode(true, false, 3f);

        if (GlobalObjects.GameMain.playerChar == PlayerCharacter.CHR_Bochan) {
            GlobalObjects.GameMain.playFSM.GetComponent<Action_Bochan>().SetBerrierTime();
        }
    }

    void CheckCoreCollider(Collider other) {
        PlayCharacterFSM character = GlobalObjects.GameMain.playFSM;
        if (character == null) {
            Debug.LogError("play fsm is null");
            return;
        }
        
        // A trap is destroyed harmlessly during attack, super, super attack or mask. Otherwise the
        // barrier breaks if it is active, and the character is damaged only outside a personal
        // action and its fade-in.
        if (GamePlay.isTrap(objType)) {
            //paralyzed（麻痺）
            if (gameCtrl.playFSM.attack_mode || gameCtrl.playFSM.super_mode || gameCtrl.playFSM.super_attack_mode || GamePlay.IsActionMask()) {
                DestroySelf(false);
                return;
            }

            if (GamePlay.stage_buff.buff_barrier) { 
                OnBerrierBreak();
            }
            else if (!gameCtrl.playFSM.super_attack_mode && !gameCtrl.playFSM.in_personal_action
                    && character != null && !gameCtrl.playFSM.in_personal_fadein) {
                character.SetDamaged();
            }
            return;
            
        }
        else if (GamePlay.isEnemy(objType)) {        
            if (character == null) {
                return;
            }

            // For ENEMY9 the checks apply in this order: mask or super mode destroys it (bouncing
            // the character if it is falling and unmasked); a rising character hits it from below;
            // a falling character, or a core whose centre is at or above the enemy's centre,
            // stomps it; then the barrier absorbs the hit; then damage is dealt. During a personal
            // action the enemy is simply destroyed.
            if (objType == StageObjectType.ENEMY9) {
                if (GamePlay.IsActionMask() || gameCtrl.playFSM.super_mode) {
                    if (character.isFall(false) && !GamePlay.IsActionMask()) {
                        character.Jump(character.chrInfo.GetJumpSpeed_Attack(), false);
                    }
                    DestroySelf(true);
                }
                else if (character.isUp(false)) {
                    character.AttackUpHit();
                    CreateCoinPro(gameObject, true, true);
                }
                else if (character.isFall(false) 
                    || other.bounds.center.y >= collider.bounds.center.y) {
                    character.Attack();
                    DestroySelf();
                }
                else if (GamePlay.stage_buff.buff_barrier) {
                    OnBerrierBreak();
                } 
                else if (!gameCtrl.playFSM.in_personal_action) {
                    if (character != null && !gameCtrl.playFSM.in_personal_fadein) {
                        character.SetDamaged();
                    }
                }
                else {
                    DestroySelf();
                }
            }
            else {
                // For other enemies, any attack or super mode destroys the enemy, and the barrier
                // breaks only when no mask is active.
                if (gameCtrl.playFSM.attack_mode || gameCtrl.playFSM.super_mode || gameCtrl.playFSM.super_attack_mode) {
                    DestroySelf();
                }
                else if (GamePlay.stage_buff.buff_barrier && !GamePlay.IsActionMask()) {
                    OnBerrierBreak();           
                }
                else {
                    // A stomp needs both a falling character and a core centre at or above the
                    // enemy's centre. For example, a core at y 120 over an enemy at y 100 while
                    // falling gives an attack bounce and a coin roll, while the same position
                    // while rising leads to damage.
                    if (character.isFall(false) && other.bounds.center.y >= collider.bounds.center.y) {
                        character.Attack();
                        CreateCoinPro(gameObject, true, true);
                    }
                    else if (!gameCtrl.playFSM.super_mode && !gameCtrl.playFSM.in_personal_action
                        && character != null && !gameCtrl.playFSM.in_personal_fadein) {
                        character.SetDamaged();
                    }
                }
            }            
        }
    }

    /// <summary>
    /// Removes the animator and sprite components but keeps the GameObject itself.
    /// </summary>
    public void RemoveAni() {
        tk2dSprite sp = GetComponent<tk2dSprite>();

        Destroy(ani);
        Destroy(sp);
    }

    public void DestroySelf(bool by_attack=false) {
        // Setting NONE first makes any trigger that fires during or after removal return early.
        // The effect plays on this object after an attack, and on the player otherwise.
        objType = StageObjectType.NONE;
        if (by_attack) {
            Effect.PlayEffect_Destroy2(gameObject);
        }
        else {
            Effect.PlayEffect_Destroy(gameCtrl.playFSM.gameObject);
        }
        DestoryChildren();

        // While the player is in a play action, removal pays out a bonus coin pattern at this spot
        // and cancels the action. Otherwise only an attack kill rolls for a coin.
        if (GlobalObjects.GameMain.playFSM.chrInfo.play_action) {
            CreateBonusCoins(transform.position);
            GlobalObjects.GameMain.playFSM.GetComponent<ChrAction>().Cancel();
        }
        else if (by_attack) {
            CreateCoinPro(gameObject, true, true);
        }
        GlobalObjects.GamePlayer.AddScore(0);
    }

    private void DestoryChildren() {
        AutoDestroy(this);
    }

    /// <summary>
    /// Adds components that make the sprite blink and rise 300 units at 10 units per frame.
    /// </summary>
    public void PlayGetItemEffect() {
        BlinkSprite blink = gameObject.AddComponent<BlinkSprite>();
        blink.start_alpha = 1f;
        blink.blink_delay = 0.01f;
        blink.start_blink = true;
        MoveUp moveup = gameObject.AddComponent<MoveUp>();
        moveup.distacne = 300f;
        moveup.movePerFrame = 10;
        moveup.start = true;
    }

    /// <summary>
    /// destroyOnfinish = true when collider
    /// otherwise = false
    /// </summary>
    public void CreateCoinPro(GameObject go, bool destroyOnfinish = true, bool isAI = false) {        
        // burst_coin acts as a percentage chance. For example, with burst_coin 30, rolls 0–29 (30
        // of the 100 values from Range(0, 100)) spawn a coin. The object is removed on both paths,
        // because CreateCoin also removes it.
        int per = UnityEngine.Random.Range(0, 100);        
        int b = CharacterManager.S.dic[(int)GlobalObjects.GameMain.playerChar].burst_coin;
        Effect.PlayEffect_Destroy2(gameObject);        
        if (per < b) {                
            CreateCoin(gameObject, true, true);                
        }
        else {
            AutoDestroy(this);
        }
    }

    /// <summary>
    /// destroyOnfinish = true when collider
    /// otherwise = false
    /// </summary>
    public void CreateCoin(GameObject go, bool destroyOnfinish = true, bool isAI = false) {
        // The coin is a pooled stage object placed at go's parent, position and rotation. Its
        // collider stays off for AI coins, and TrapCoinAI turns it on once the coin reaches its
        // spot.
        GameObject coin = GameObjPool.S.GetStageObj();
        coin.transform.parent = go.transform.parent;
        coin.transform.position = go.transform.position;
        coin.transform.localEulerAngles = go.transform.localEulerAngles;
        coin.renderer.enabled = true;      
        coin.collider.enabled = !isAI;
        coin.tag = "Item";

        tk2dSpriteAnimator ani = coin.GetComponent<tk2dSpriteAnimator>();
        // A missing "coin_15" clip logs an error and pauses play in the editor through
        // Debug.Break.
        if (ani != null && ani.GetClipIdByName("coin_15") != -1) {
            ani.Play("coin_15");
        }
        else {
            Debug.LogError("not find tk2d library!");
            Debug.Break();
        }

        StageObject so = coin.GetComponent<StageObject>();
        so.objType = StageObjectType.COIN15;
        so.point = 4;
        
        if (destroyOnfinish) {
            // This removes the calling object, not the new coin.
            AutoDestroy(this);
        }
        
        if (isAI) {
            coin.AddComponent<TrapCoinAI>();
        }
    }

    /// <summary>
    /// Builds coins under a new "Bonus Coins" parent at pos, using a random pattern for an action
    /// and the minor pattern otherwise. Each coin tweens out from the parent's origin.
    /// </summary>
    public void CreateBonusCoins(Vector3 pos, bool by_action=true) {
        GameObject coins = new GameObject("Bonus Coins");
        coins.transform.position = pos;

        float margin_x = 20f;
        float margin_y = 20f;
        int[,] cnts = by_action? GamePlay.bonus_coin_patterns.GetRandom() : 
            GamePlay.bonus_coin_patterns.GetMinorBonus();

        int ln = cnts.GetLength(0);
        int col = cnts.GetLength(1);

        // Only every fourth row and column of the pattern makes a coin. For example, an 8x8
        // pattern gives i and j values of 0 and 4, which is 4 coins with targets at x 400 or 480
        // and y 290 or 210.
        for (int i=0; i<ln; i+=4) {
            for (int j=0; j<col; j+=4) {
                StageObjectType item_code = BonusCoinPattern.ConvertItemCode(cnts[i, j]);

                GameObject coin = GameObjPool.S.GetStageObj();
                coin.name = "Coin";
                coin.tag = "Item";
                coin.renderer.enabled = true;
                Collider coin_collider = coin.collider;
                StageObject so = coin.GetComponent<StageObject>();
                so.objType = StageObjectType.COIN15;

                coin.GetComponent<tk2dSpriteAnimator>().enabled = true;
                coin_collider.enabled = true;

                tk2dSpriteAnimator ani = coin.GetComponent<tk2dSpriteAnimator>();
                ani.Play("coin_5");

                so.point = 4;

                coin.transform.parent = coins.transform;

                TweenPosition tp = coin.AddComponent<TweenPosition>();
                tp.from = new Vector3(0f, 0f, 0f);
                tp.to = new Vector3(400f + j * margin_x, 
                    150f + (ln-i-1) * margin_y, 0f);

                tp.duration = 0.2f;
                tp.Play(true);
                // When the 0.2 s tween ends, the collider is enabled again, and if the magnet buff
                // is active at that moment, the coin is added to the player's magnet targets.
                tp.onFinished += delegate(UITweener tween) {
                    coin_collider.enabled = true; 
                    if (GamePlay.stage_buff.buff_mag) {
                        GlobalObjects.GameMain.playFSM.centerG.AddTarget(coin, true, true);
                    }
                };
            }
        }
    }
}
