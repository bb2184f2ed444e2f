/*
 * Tracks the player's current task as a singleton. A saved progress index walks through a fixed
 * sequence of single tasks, and once it passes the end of that table, tasks are drawn at random
 * from a second table. Each task is copied into a TaskModel. IsTaskDone checks it against live
 * save data, ExeTask sends the player to the matching screen or to the reward panel, and
 * CheckNextTask advances progress once a task is done.
 */
using UnityEngine;

/// <summary>
/// Common shape for single and random table rows. para1 is the target amount and para2 the subject
/// id, a character, map or level, depending on type.
/// </summary>
public class TaskModel
{
    public int id;
    public string desc;
    public TaskType type;
    public int para1, para2;
    public string reward1, reward2;

    public TaskModel(int _id, string _desc, TaskType _type, int _para1, int _para2, string _rwd1, string _rwd2)
    {
        id = _id;
        desc = _desc;
        type = _type;
        type = _type;
        para1 = _para1;
        para2 = _para2;
        reward1 = _rwd1;
        reward2 = _rwd2;
    }
}

public class TaskMgr
{
    public enum TaskMode
    {
        SINGLE,
        RANDOM
    }

    /// <summary>
    /// Created lazily by the S getter on first access.
    /// </summary>
    private static TaskMgr _s = null;
    public TaskMode taskMode;
    public TaskModel taskModel;

    public TaskType taskType = TaskType.LEVEL_PASS;

    public static TaskMgr S
    {
        get{
            if(_s == null)
            {
                _s = new TaskMgr();
            }
            return _s;
        }
    }

    /// <summary>
    /// When the saved progress is at most the single table's count, the task is the single row with
    /// that id; past that, the task mode switches to RANDOM for all later calls.
    /// </summary>
    public void RefreshTask()
    {
        int id = UserData.Instance.exData.taskProgress;
        if (id <= SingletaskManager.S.dic.Count)
        {
            taskMode = TaskMode.SINGLE;
            SingletaskModel sm = SingletaskManager.S.dic[id];
            taskModel = new TaskModel(sm.id, sm.description, (TaskType)sm.kind, sm.para1, sm.para2, sm.reward1, sm.reward2);
        }
        else
        {
            taskMode = TaskMode.RANDOM;
            RefreshRandTask();
        }
    }

    /// <summary>
    /// Resets the done counter and moves progress forward by one. RefreshBase is called right
    /// after, so the change is applied before the next task is chosen.
    /// </summary>
    public void ClearTaskData()
    {
        UserData ud = UserData.Instance;
        ud.exData.taskDoneCnt = 0;
        ud.exData.taskProgress += 1;
        ud.RefreshBase();   
    }

    /// <summary>
    /// Picks a key starting at 1 and bounded by the random table's count, so the table is looked up
    /// by those ids.
    /// </summary>
    public TaskModel RefreshRandTask()
    {
        int len = RandomtaskManager.S.dic.Count;
        int rand = NGUITools.RandomRange(1, len);
        RandomtaskModel rs = RandomtaskManager.S.dic[rand];
        taskModel = new TaskModel(rs.id, rs.description, (TaskType)rs.kind, rs.para1, rs.para2, rs.reward1, rs.reward2);
        return taskModel;
    }

    /// <summary>
    /// Order matters: progress must be advanced by ClearTaskData before RefreshTask reads it,
    /// otherwise the same task would be chosen again.
    /// </summary>
    public bool CheckNextTask()
    {       
        if (IsTaskDone())
        {
            ClearTaskData();
            RefreshTask();
            return true;
        }
        return false;
    }

    public bool IsTaskDone()
    {
        UserData ud = UserData.Instance;
        // Until the UI tutorial has reached step 1, no task counts as done.
        if (ud.baseData.uiTutorialProgress < 1)
        {
            return false;
        }
        bool isDone = false;
        switch(taskModel.type)
        {
            case TaskType.CHR_LVUP:
                CharacterData cd = ud.FindCharacter((PlayerCharacter)taskModel.para2);
                // CHR_LVUP is done when character para2 exists and its level is at least para1;
                // for example, para1 = 5 and level 5 is done.
                if (cd == null || cd.characterLevel < taskModel.para1)
                    isDone = false;
                else
                    isDone = true;
                break;
            case TaskType.LEVEL_MAPSTAR:
                isDone = ud.GetMapStarsCnt(taskModel.para2) >= taskModel.para1;
                break;
            case TaskType.CHR_BUY:
                CharacterData cd2 = ud.FindCharacter((PlayerCharacter)taskModel.para2);
                if(cd2 == null)
                {
                    isDone = false;
                }
                else
                {
                    isDone = cd2.unlockCheck;
                }
                break;
            default:
                // Every other type compares the stored taskDoneCnt counter against para1.
                isDone = ud.exData.taskDoneCnt >= taskModel.para1;
                break;
        }
        return isDone;
    }

    public void ExeTask()
    {     
        if(IsTaskDone())
        {
            // Once a task is done, the go button opens the reward panel at depth 20 and closes the
            // task panel instead of navigating.
            GameObject panel = PanelManager.S.Load(PanelID.PANEL_TASK_RWD, 20);
            TaskRwdUI ctrl = panel.GetComponent<TaskRwdUI>();
            ctrl.Refresh();
            PanelManager.S.Remove(PanelID.PANEL_TASK);
            return;
        }    
        // 1.去对应页面
        PanelManager.S.UnLoadAll();
        MainMenuCommon.S.ShowBase(true);
        switch (taskModel.type)
        {
            case TaskType.LEVEL_PASS:
            case TaskType.LEVEL_STAR:
            case TaskType.LEVEL_MAPSTAR:
            default:
                {
                    GameApp.gameMode = GameMode.LevelModel;                    
                    PanelManager.S.Load(PanelID.PANEL_LEVEL_MAP, (int)UIDepth.DEPTH_PANEL);
                    // Jumps straight to level para2 only when the player has an entry for it in
                    // levelItems; otherwise the map stays open.
                    if(UserData.Instance.levelItems.ContainsKey(taskModel.para2))
                        GoLevel(taskModel.para2);
                    MainMenuCommon.S.ShowBase(false);
                }
                break;
            case TaskType.ENDLESS_BUYITEM:
            case TaskType.ENDLESS_MONSTER:
            case TaskType.ENDLESS_ITEM:
            case TaskType.ENDLESS_PASS:
            case TaskType.SCORE_ACC:
            case TaskType.ENDLESS_FEVER:
            case TaskType.ENDLESS_SPACE:
            case TaskType.ENDLESS_CANDY:
            case TaskType.ENDLESS_CAKE:
                {
                    GameApp.gameMode = GameMode.EndlessMode;
                    GameState.S.mainState = MainState.NORMAL;
                    GameObject panel = PanelManager.S.Load(PanelID.PANEL_MAIN, (int)UIDepth.DEPTH_PANEL);
                    MainMenu ctrl = panel.GetComponent<MainMenu>();
                    // The menu state must be set before Refresh so the main panel opens on its
                    // item view.
                    ctrl.menuState = MainMenu.MenuState.ITEM;
                    ctrl.Refresh();
                    MainMenuCommon.S.ShowBase(false);
                }
                break;
            case TaskType.CHR_LVUP:
            case TaskType.CHR_BUY:
                {
                    // The character and lottery branches leave the base shown, unlike the level
                    // and endless branches.
                    GameObject p = PanelManager.S.Load(PanelID.PANEL_LEVEL_CHAR, 5);
                }
                break;
            case TaskType.LOTTERY_ACTIVE:
                GameObject panel2 = PanelManager.S.Load(PanelID.PANEL_ACTIVE, 8);
                ActiveUI ui = panel2.GetComponent<ActiveUI>();
                ui.Refresh();
                break;
        }       
    }

    /// <summary>
    /// Opens the ready panel for the level, records it as the current GameApp.levelId and removes
    /// the map panel opened just before.
    /// </summary>
    void GoLevel(int levelid)
    {
        GameObject panel = PanelManager.S.Load(PanelID.PANEL_LEVEL_READY, (int)UIDepth.DEPTH_PANEL);
        LevelReadyUI ui = panel.GetComponent<LevelReadyUI>();
        if (ui != null)
        {
            ui.Refresh(LevelManager.S.dic[levelid]);
        }
        GameApp.levelId = levelid;
        PanelManager.S.Remove(PanelID.PANEL_LEVEL_MAP);
    }
}
