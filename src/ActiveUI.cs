using UnityEngine;

/// <summary>
/// The lottery activity: a draw costs 5 diamonds and gives a lucky reward for the next run; it
/// counts for the lottery task.
/// </summary>
public class ActiveUI : MonoBehaviour
{
    [SerializeField]
    private GameObject closeBtn;
    [SerializeField]
    private GameObject drawBtn;
    [SerializeField]
    private UILabel rwdLabel;

    void Start()
    {
        UIEventListener.Get(closeBtn).onClick += (g) =>
        {
            PanelManager.S.Remove(PanelID.PANEL_ACTIVE);
        };
        UIEventListener.Get(drawBtn).onClick += (g) =>
        {
            GlobalFunctions.PayDiamond(5, OnPayCall, null);
        };
    }

    public void Refresh()
    {
        rwdLabel.text = string.Empty;
    }

    void OnPayCall(int result, object state)
    {
        if (result != 0)
        {
            return;
        }
        GlobalFunctions.AddRandLucky();
        BaseData b = UserData.Instance.baseData;
        int id = GameApp.gameMode == GameMode.EndlessMode ? b.luckyrwd_endless : b.luckyrwd_level;
        rwdLabel.text = LuckyrewardManager.S.dic[id].desc;
        if (TaskMgr.S.taskModel.type == TaskType.LOTTERY_ACTIVE)
        {
            UserData.Instance.exData.AddTaskCnt();
        }
    }
}
