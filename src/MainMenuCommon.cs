/*
 * Main-menu chrome shared across panels: the title bar with currency counts, the close button, the
 * task tip and the unread-mail badge. Start refreshes the title, sets up the task tip, wires the
 * close button and requests messages from the server. OnMessage parses the reply, ReadMessageData
 * splits it into friend and system lists, and RefreshMailIcon shows the combined count. ShowBase
 * switches between the base view and a panel view, and in base view it requests messages again.
 * Other code reaches the single live instance through the static S, which is null once the object
 * is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainMenuCommon : MonoBehaviour
{
    //public:
    //···callback:
    public static MainMenuCommon S = null;
    void Awake() { S = this; }
    void OnDestroy() { S = null; }



    //UI组件
    [SerializeField]
    public UILabel timeLabel;
    [SerializeField]
    GameObject BASE;
    [SerializeField]
    GameObject LEFT_BOTTOM;
    [SerializeField]
    GameObject RIGHT_BOTTOM;
    [SerializeField]
    UILabel crayonLabel, goldLabel, diamondLabel, entranceLabel;
    /// <summary>
    /// Hidden while the base view is shown and shown while a panel is open; see ShowBase.
    /// </summary>
    public GameObject closeBtn;
    [SerializeField]
    GameObject mailCntObj;
    EffectPlay tab_effect;

    //任务
    [SerializeField]
    GameObject taskTip;
    /// <summary>
    /// Cleared in Start; nothing in this class adds to it.
    /// </summary>
    List<UISprite> gauge_times_list = new List<UISprite>();

    //状态
    public bool allowBack = true;

    //消息列表
    public List<Message> friendMessagerArray = new List<Message>();
    public List<Message> sysMessageArray = new List<Message>();

    //Unity心法
    void Start()
    {
        System.GC.Collect();
        gauge_times_list.Clear();

        GameApp.Resume();

        RefreshTitle();//刷新标题栏

        InitTask();

        //返回键
        UIEventListener.Get(closeBtn.gameObject).onClick += delegate (GameObject go)
        {
            // The current level panel is removed, and the frontmost remaining active panel becomes
            // current. Closing the map or the main panel returns to the base view, and closing
            // level-ready goes back to the level map.
            if (!allowBack) return;
            PanelID id = PanelManager.S.currLevel;
            PanelManager.S.Remove(id);
            PanelManager.S.currLevel = PanelManager.S.GetFrontID();

            if (id == PanelID.PANEL_LEVEL_MAP || id == PanelID.PANEL_MAIN)
                ShowBase(true);
            if (id == PanelID.PANEL_LEVEL_READY)
                PanelManager.S.Load(PanelID.PANEL_LEVEL_MAP);
        };

        //消息获取
        GameServer.Instance.GetMessage(OnMessage);
    }
    void Update()
    {
        if (GameApp.isPaused()) return;
        // GameObject.Find only returns active objects, so once the button is hidden it is no
        // longer found and the check stops firing.
        if (GameObject.Find("Btn_vip") != null && UserData.Instance.exData1.isGoldVip)
        {
            GameObject.Find("Btn_vip").SetActive(false);
        }
    }

    //显示：菜单组件与底层的转换
    public void ShowBase(bool isShow)
    {
        // The base groups and the close button are always in opposite states.
        BASE.SetActive(isShow);
        LEFT_BOTTOM.SetActive(isShow);
        RIGHT_BOTTOM.SetActive(isShow);
        closeBtn.SetActive(!isShow);
        if (isShow)
        {
            taskTip.SetActive(true);
            // ShowTaskTip hides the tip again after 1.6 seconds.
            Invoke("ShowTaskTip", 1.6f);

            GlobalFunctions.ClearTempData();
            Debug.Log("GET MESSAGE");
            GameServer.Instance.GetMessage(OnMessage); ;
        }
        //处理钻石位置
        Transform goldpos = goldLabel.transform.parent.parent;
        // The grandparent of the gold label holds the currency block, which moves to x = -50 in
        // base view and back to the origin otherwise.
        goldpos.localPosition = isShow ? new Vector3(-50, 0, 0) : Vector3.zero;

        //调用场景底层刷新
        var baseUI = GameObject.FindObjectOfType<GameBaseUI>();
        if (baseUI != null)
        {
            baseUI.RefreshBase();
        }
    }

    //刷新标题栏
    public void RefreshTitle()
    {
        UserData db = UserData.Instance;
        crayonLabel.text = db.baseData.crayonNum.ToString();
        diamondLabel.text = db.baseData.sumDiamondNum.ToString();
        goldLabel.text = db.baseData.coinNum.ToString();
        entranceLabel.text = db.baseData.entrainceNum.ToString();
    }

    public void RefreshNotice()
    {
        // The notice panel opens only while NoticeUI.end is false and a connection is available.
        // It loads at depth 32, which puts it at z = -320.
        if (!NoticeUI.end && GameServer.checkConnection())
        {
            GameObject eventObj = PanelManager.S.Load(PanelID.PANEL_NOTICEUI, 32);
            eventObj.GetComponent<NoticeUI>().RefreshTutor();
        }
    }

    void InitTask()
    {
        // Task UI stays hidden until the UI tutorial has finished; QuitGuid in TutorialUI sets the
        // progress to 1.
        if (UserData.Instance.baseData.uiTutorialProgress < 1)
        {
            taskTip.SetActive(false);
            return;
        }

        if (TaskMgr.S.IsTaskDone())
        {
            taskTip.SetActive(false);
            // A finished task opens the reward panel at depth 30 instead of the tip.
            GameObject taskRwdObj = PanelManager.S.Load(PanelID.PANEL_TASK_RWD, 30);
            taskRwdObj.GetComponent<TaskRwdUI>().Refresh();
        }
        else
        {
            taskTip.SetActive(true);
            Invoke("ShowTaskTip", 3.0f);
        }
    }

    void ShowTaskTip()
    {
        taskTip.SetActive(false);
        // Both InitTask and ShowBase schedule this method, so any still-pending call is cancelled
        // once the tip has been hidden.
        if (IsInvoking("ShowTaskTip")) CancelInvoke("ShowTaskTip");
    }

    //刷新未读消息图标
    void RefreshMailIcon()
    {
        // For example, 2 system and 3 friend messages show "5"; a total of zero hides the badge.
        int mailcnt = sysMessageArray.Count + friendMessagerArray.Count;
        if (mailcnt <= 0)
            mailCntObj.SetActive(false);
        else
        {
            mailCntObj.SetActive(true);
            UILabel label = mailCntObj.GetComponentInChildren<UILabel>();

            if (label != null)
                label.text = mailcnt.ToString();
        }
        MainMenu main = FindObjectOfType<MainMenu>();
        if (main != null)
        {
            main.RefreshMailCnt();
        }
    }

    //消息：OnMessage--ReadMessage
    public void OnMessage(WWW www)
    {
        // Failed requests are ignored and leave the current lists and badge unchanged.
        if (www.error == null)
        {
            var dict = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
            if (dict.ContainsKey("data"))
            {
                // Parsed through the static instance. The badge below is refreshed even when the
                // reply has no "data" key.
                S.ReadMessageData(dict["data"] as List<object>);
            }
            RefreshMailIcon();
        }
    }
    public void ReadMessageData(List<object> message_list)
    {
        // Each reply replaces both lists rather than adding to them.
        friendMessagerArray.Clear();
        sysMessageArray.Clear();

        // Each list element is cast to a dictionary by the foreach, so every element must be one.
        foreach (Dictionary<string, object> data in message_list)
        {
            Message tempMess = new Message();
            // Entries that readMessageItemData rejects are dropped.
            if (tempMess.readMessageItemData(data))
            {
                // Type "1" counts as a friend message; any other type goes to the system list.
                if (tempMess.type == "1")
                {
                    friendMessagerArray.Add(tempMess);
                }
                else
                {
                    sysMessageArray.Add(tempMess);
                }
            }
        }
    }
}
