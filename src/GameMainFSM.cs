/*
 * Runs one play session. Awake resets the shared run state and takes the character from the deck's
 * first slot. Start attaches that character's skill component to the player and builds the stage.
 * Update hands control back when the mask ends and finishes the run once the level has ended and
 * the player passes the camera's right edge. EndRun acts only on its first call: after one second
 * it banks coins, records stars and task progress, and reloads the menu.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The run: it gives the player the skill of GameApp.player_deck[0]'s character, builds the stage
/// and ends the run (won at the terminal, lost when the player is out) back in the menu.
/// </summary>
public class GameMainFSM : MonoBehaviour
{
    public float player_front_x = 250f;
    public PlayerCharacter playerChar = PlayerCharacter.CHR_DEFAULT;
    public ActionType actiontype;
    public bool enable_update_camera = true;
    // The tutorial run of a new player; the item mask playing.
    public bool tutor_run, mask_on;
    [NonSerialized]
    public PlayCharacterFSM playFSM;
    [NonSerialized]
    public ChrAction chrAction;
    float fever_end = -1f;
    bool ended;

    void Awake()
    {
        GlobalObjects.GameMain = this;
        GamePlay.ResetRun();
        GameApp.Resume();
        // The tutorial run applies only while the tutorial is on and not yet finished; End then
        // marks it finished instead of awarding stars.
        tutor_run = GameApp.isTutor && UserData.Instance.baseData.tutorialProgress < 1;
        if (GameApp.player_deck.Count > 0)
        {
            playerChar = GameApp.player_deck[0].chr;
        }
        playFSM = GameObject.Find("Player").GetComponent<PlayCharacterFSM>();
    }

    void Start()
    {
        if (TaskMgr.S.taskModel == null)
        {
            TaskMgr.S.RefreshTask();
        }
        // AddComponent with the mapped Type returns a Component, so the cast is needed; Update
        // enables this skill again when the mask wears off.
        chrAction = (ChrAction)playFSM.gameObject.AddComponent(ActionOf(playerChar));
        GlobalObjects.GameStage.Build();
    }

    // Each character's skill; any other runs ShinChan's.
    private static Dictionary<PlayerCharacter, Type> actions = new Dictionary<PlayerCharacter, Type>
    {
        { PlayerCharacter.CHR_Shin_Musasabi, typeof(Action_Musasabi) },
        { PlayerCharacter.CHR_Shin_Action, typeof(Action_ShinChan_ActionMask) },
        { PlayerCharacter.CHR_Kazama, typeof(Action_Kazama) },
        { PlayerCharacter.CHR_Nene, typeof(Action_Nene) },
        { PlayerCharacter.CHR_Himawari, typeof(Action_Himawari) },
        { PlayerCharacter.CHR_Bochan, typeof(Action_Bochan) },
        { PlayerCharacter.CHR_Masao, typeof(Action_Masao) },
    };

    /// <summary>
    /// CHR_DEFAULT and any character without an entry fall back to Action_ShinChan, so a skill type
    /// is always returned.
    /// </summary>
    static Type ActionOf(PlayerCharacter chr)
    {
        Type action;
        if (!actions.TryGetValue(chr, out action))
        {
            action = typeof(Action_ShinChan);
        }
        return action;
    }

    void Update()
    {
        // The mask is switched off only after control_lock is released.
        if (mask_on && !playFSM.chrInfo.control_lock)
        {
            mask_on = false;
            playFSM.GetComponent<Action_ShinChan_ActionMask>().enabled = false;
            chrAction.enabled = true;
        }
        // A win needs both the level-end flag and the player running past the right edge (x over
        // 1136 by default).
        if (GamePlay.isLevelEnd && playFSM.transform.position.x > GameCamera.S.right)
        {
            EndRun(true);
        }
    }

    public bool isActionMask()
    {
        return mask_on;
    }

    public bool isFeverMode()
    {
        return Time.time < fever_end;
    }

    public void StartFever()
    {
        // Fever lasts five seconds from now; isFeverMode compares Time.time with this end, so
        // calling again restarts the window.
        fever_end = Time.time + 5f;
        playFSM.ActiveSuperMode(false, true, 5f);
    }

    public void EndRun(bool won)
    {
        // Update keeps calling this every frame once the player is past the edge; the flag stops
        // End from starting twice.
        if (ended)
        {
            return;
        }
        ended = true;
        GamePlay.StopScroll();
        StartCoroutine(End(won));
    }

    IEnumerator End(bool won)
    {
        yield return new WaitForSeconds(1f);
        UserData ud = UserData.Instance;
        GamePlayer gp = GlobalObjects.GamePlayer;
        RunningRecorder rr = RunningRecorder.S;
        int id = GameApp.levelId;
        bool level = GameApp.gameMode == GameMode.LevelModel;
        bool three = false;
        ud.baseData.coinNum += gp.coin;
        GameApp.addStar = false;
        GameApp.lastLevelId = id;
        if (tutor_run)
        {
            ud.baseData.tutorialProgress = 1;
        }
        else if (level && won)
        {
            // Missions (GameQuestUI): clear the level, clear it unhurt, take CoinGoal coins.
            LevelData ld;
            if (!ud.levelItems.TryGetValue(id, out ld))
            {
                ld = new LevelData();
                ud.levelItems.Add(id, ld);
            }
            // Example: with only star1 before (1), an unhurt run short of coins sets star2, giving
            // 2 > 1, so addStar is true and three stays false.
            int before = ld.star1 + ld.star2 + ld.star3;
            ld.star1 = 1;
            if (!playFSM.damaged)
            {
                ld.star2 = 1;
            }
            if (gp.coin >= GameQuestUI.CoinGoal(id))
            {
                ld.star3 = 1;
            }
            three = ld.star1 + ld.star2 + ld.star3 == 3;
            GameApp.addStar = ld.star1 + ld.star2 + ld.star3 > before;
            // STAR3 is credited only the first time the level reaches all three stars.
            if (three && before < 3)
            {
                ud.baseData.AddActivePara(ActivePara.STAR3);
            }
        }
        TaskModel t = TaskMgr.S.taskModel;
        int add = 0;
        // Task types not listed add nothing; SCORE_ACC counts the score in either mode.
        switch (t.type)
        {
            case TaskType.LEVEL_PASS:
                add = level && won && t.para2 == id ? 1 : 0;
                break;
            case TaskType.LEVEL_STAR:
                add = level && three && t.para2 == id ? 1 : 0;
                break;
            case TaskType.ENDLESS_PASS:
                add = level ? 0 : 1;
                break;
            case TaskType.ENDLESS_MONSTER:
                add = level ? 0 : rr.kill_cnt;
                break;
            case TaskType.ENDLESS_FEVER:
                add = level ? 0 : rr.ferver_cnt;
                break;
            case TaskType.SCORE_ACC:
                add = gp.score;
                break;
        }
        ud.exData.taskDoneCnt += add;
        ud.exData.CommitMemoryTaskCnt();
        // GameBaseUI reads this state on entering the menu to reopen the level map or the endless
        // menu.
        GameState.S.mainmuenuState = level ? MainMenuState.MAP : MainMenuState.READY_ENDLESS;
        GameApp.LoadScene_MainMenu();
    }
}
