using UnityEngine;

/// <summary>
/// The menu's base layer. Its buttons open the level map, the endless menu, mail, settings, tasks
/// and the super gift. On entering it opens the level map after a level, the endless menu after an
/// endless run, else the daily sign panel; the starter gift follows once nothing else is open.
/// Both wait for the end of the UI tutorial.
/// </summary>
public class GameBaseUI : MonoBehaviour
{
    [SerializeField]
    private GameObject mapBtn;
    [SerializeField]
    private GameObject endlessBtn;
    [SerializeField]
    private GameObject mailBtn;
    [SerializeField]
    private GameObject settingBtn;
    [SerializeField]
    private GameObject taskBtn;
    [SerializeField]
    private GameObject giftBtn;
    [SerializeField]
    private GameObject endlessLock;
    [SerializeField]
    private UISpriteAnimation lockAni;

    bool giftShown;

    void Awake()
    {
        // A random task is kept for the session; the single tasks follow the saved progress.
        TaskMgr t = TaskMgr.S;
        if (t.taskModel == null || t.taskMode == TaskMgr.TaskMode.SINGLE
            || UserData.Instance.exData.taskProgress <= SingletaskManager.S.dic.Count)
        {
            t.RefreshTask();
        }
    }

    void Start()
    {
        UIEventListener.Get(mapBtn).onClick += (g) => OpenMap();
        UIEventListener.Get(endlessBtn).onClick += (g) => OpenEndless();
        UIEventListener.Get(mailBtn).onClick += (g) =>
        {
            PanelManager.S.Load(PanelID.PANEL_MAIL, 16).GetComponent<UIMailUI>().Refresh();
        };
        UIEventListener.Get(settingBtn).onClick += (g) =>
        {
            PanelManager.S.Load(PanelID.PANEL_SETTING, 16);
        };
        UIEventListener.Get(taskBtn).onClick += (g) =>
        {
            PanelManager.S.Load(PanelID.PANEL_TASK, 16).GetComponent<TaskUI>().Refresh();
        };
        UIEventListener.Get(giftBtn).onClick += (g) =>
        {
            PanelManager.S.Load(PanelID.PANEL_SUPERGIFT, (int)UIDepth.DEPTH_DIALOG, true);
        };
        RefreshBase();

        UserData ud = UserData.Instance;
        if (GameState.S.mainmuenuState == MainMenuState.MAP)
        {
            OpenMap();
        }
        else if (GameState.S.mainmuenuState == MainMenuState.READY_ENDLESS)
        {
            OpenEndless();
        }
        else if (ud.baseData.uiTutorialProgress >= 1 && ud.baseData.hasSigned == 0)
        {
            PanelManager.S.Load(PanelID.PANEL_SIGN, (int)UIDepth.DEPTH_DIALOG);
        }
    }

    void Update()
    {
        UserData ud = UserData.Instance;
        if (!giftShown && !ud.exData2.isGetBasicGift && ud.baseData.hasSigned == 1
            && ud.baseData.uiTutorialProgress >= 1 && PanelManager.S.GetFrontID() == PanelID.PANEL_BASE)
        {
            giftShown = true;
            PanelManager.S.Load(PanelID.PANEL_BASIC_RWD, 5, true);
        }
    }

    void OpenMap()
    {
        GameApp.gameMode = GameMode.LevelModel;
        PanelManager.S.Load(PanelID.PANEL_LEVEL_MAP, (int)UIDepth.DEPTH_PANEL);
        MainMenuCommon.S.ShowBase(false);
    }

    void OpenEndless()
    {
        if (UserData.Instance.baseData.endlessUnlock == 0)
        {
            return;
        }
        GameApp.gameMode = GameMode.EndlessMode;
        GameState.S.mainState = MainState.NORMAL;
        PanelManager.S.Load(PanelID.PANEL_MAIN, (int)UIDepth.DEPTH_PANEL).GetComponent<MainMenu>().Refresh();
        MainMenuCommon.S.ShowBase(false);
    }

    public void RefreshBase()
    {
        UserData ud = UserData.Instance;
        endlessLock.SetActive(ud.baseData.endlessUnlock == 0);
        giftBtn.SetActive(ud.baseData.getSuperGift == 0);
    }

    public void ShowLockEff()
    {
        endlessLock.SetActive(true);
        lockAni.PlaySingle();
        lockAni.playComeEnd = () =>
        {
            endlessLock.SetActive(false);
        };
    }
}
