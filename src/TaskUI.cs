/*
 * Draws the current task panel: description, progress bar, reward icons, and buttons to close,
 * reroll or start the task. Refresh first syncs taskDoneCnt from live save data for task types
 * measured by state rather than by counting, then fills the UI from TaskMgr.S.taskModel. Rerolling
 * works only in RANDOM mode and costs 1000 coins. The go button hands control to TaskMgr.ExeTask.
 */
using UnityEngine;

public class TaskUI : MonoBehaviour
{
    [SerializeField]
    private UILabel descLabel;
    [SerializeField]
    private UISlider taskslider;

    [SerializeField]
    private GameObject closeBtn;
    [SerializeField]
    private GameObject refreshBtn;
    [SerializeField]
    private UISprite refreshLockSpr;
    [SerializeField]
    private GameObject goBtn;
    [SerializeField]
    private UISprite icon1Spr;
    [SerializeField]
    private UISprite icon2Spr;
    [SerializeField]
    private UILabel icon1Lbl;
    [SerializeField]
    private UILabel icon2Lbl;
      

    void Start()
    {
        UIEventListener.Get(closeBtn.gameObject).onClick += delegate(GameObject go)
        {
            PanelManager.S.Remove(PanelID.PANEL_TASK);
        };

        UIEventListener.Get(refreshBtn.gameObject).onClick += delegate(GameObject go)
        {
            UserData ud = UserData.Instance;
            if (TaskMgr.S.taskMode == TaskMgr.TaskMode.RANDOM)
            {
                // Needs at least 1000 coins; the deduction is saved with RefreshBase before the
                // task changes.
                if (ud.baseData.coinNum >= 1000)
                {
                    ud.baseData.coinNum -= 1000;
                    ud.RefreshBase();
                    // 1.刷新任务
                    TaskMgr.S.ClearTaskData();
                    TaskMgr.S.RefreshRandTask();
                    Refresh();
                    
                }
                else
                {
                    GameAlert.Show("金币不足");
                }
            }
            else
            {
                GameAlert.Show("当前任务不可刷新，加油完成它吧！");
            }
        };

        UIEventListener.Get(goBtn.gameObject).onClick += delegate(GameObject go)
        {
            TaskMgr.S.ExeTask();
        };
    }

    public void Refresh()
    {
        // Must run first, since it writes the taskDoneCnt value shown by the label and slider
        // below.
        HanderSpecailPrograss();
        TaskModel model = TaskMgr.S.taskModel;
        
        // The refresh button's sprite shows whether rerolling is allowed: single tasks get a lock
        // sprite.
        refreshLockSpr.spriteName = TaskMgr.S.taskMode == TaskMgr.TaskMode.SINGLE ? "lockSpr_s" : "taskbtn2";
        refreshLockSpr.MakePixelPerfect();
        descLabel.text = model.desc;

        GlobalFunctions.GameRwd rwd1 = GlobalFunctions.GetGameRwd(model.reward1);
        GlobalFunctions.GameRwd rwd2 = GlobalFunctions.GetGameRwd(model.reward2);

        icon1Spr.spriteName = rwd1.icon;
        icon1Spr.MakePixelPerfect();
        icon1Lbl.text = GlobalFunctions.Append(rwd1.name, " X", rwd1.count);

        if (rwd2.count > 0)
        {           
            icon2Spr.transform.parent.gameObject.SetActive(true);
            icon2Spr.spriteName = rwd2.icon;
            icon2Spr.MakePixelPerfect();
            icon2Lbl.text = GlobalFunctions.Append(rwd2.name, " X", rwd2.count);
        }
        else
        {           
            icon2Spr.transform.parent.gameObject.SetActive(false);
        }        
        // Label and slider show done over target, for example 4 of 10 as "4/10" with slider 0.4; a
        // zero target sets the slider to 0 instead of dividing by zero.
        taskslider.GetComponentInChildren<UILabel>().text = UserData.Instance.exData.taskDoneCnt + "/" + model.para1;
        if (model.para1 > 0)
            taskslider.sliderValue = (float)UserData.Instance.exData.taskDoneCnt / (float)model.para1;
        else
            taskslider.sliderValue = 0;
    }

    /// <summary>
    /// For CHR_LVUP, LEVEL_MAPSTAR and CHR_BUY, overwrites taskDoneCnt with the character level,
    /// the map's star count, or 1 or 0 for unlocked, so these show progress against para1 like
    /// counted tasks.
    /// </summary>
    private void HanderSpecailPrograss()
    {
        TaskModel model = TaskMgr.S.taskModel;
        UserData ud = UserData.Instance;
        if(model.type == TaskType.CHR_LVUP)
        {
            CharacterData cd = ud.FindCharacter((PlayerCharacter)model.para2);
            // A missing character leaves the previous counter value unchanged.
            if(cd != null)
            {
                ud.exData.taskDoneCnt = cd.characterLevel;
            }
        }
        else if(model.type == TaskType.LEVEL_MAPSTAR)
        {
            ud.exData.taskDoneCnt = ud.GetMapStarsCnt(model.para2);
        }
        else if(model.type == TaskType.CHR_BUY)
        {
            if (ud.FindCharacter((PlayerCharacter)model.para2).unlockCheck)
                ud.exData.taskDoneCnt = 1;
            else
                ud.exData.taskDoneCnt = 0;
        }
    }
}
