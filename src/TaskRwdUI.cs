/*
 * Shows a finished task's rewards and collects them. Refresh reads the current TaskMgr task to
 * draw up to two reward icons. The OK handler passes the rewards to ParseGameRwd, closes this
 * panel, asks TaskMgr to advance, and reopens the task panel on the next task when it does.
 */
using UnityEngine;

public class TaskRwdUI : MonoBehaviour
{
    [SerializeField]
    private GameObject okBtn;
    [SerializeField]
    private UISprite iconSpr1;
    [SerializeField]
    private UILabel iconLbl1;
    [SerializeField]
    private UISprite iconSpr2;
    [SerializeField]
    private UILabel iconLbl2;

    void Start()
    {
        UIEventListener.Get(okBtn.gameObject).onClick += delegate(GameObject go)
        {
            GetRwd();
            PanelManager.S.Remove(PanelID.PANEL_TASK_RWD);
            // CheckNextTask runs only after the reward step, so the next task's panel is opened
            // with TaskMgr already moved on.
            if (TaskMgr.S.CheckNextTask())
            {
                GameObject p = PanelManager.S.Load(PanelID.PANEL_TASK, 16);
                TaskUI ui = p.GetComponent<TaskUI>();
                ui.Refresh();
            }         
        };        
    }

    public void Refresh()
    {
        TaskModel model = TaskMgr.S.taskModel;

        GlobalFunctions.GameRwd rwd1 = GlobalFunctions.GetGameRwd(model.reward1);
        GlobalFunctions.GameRwd rwd2 = GlobalFunctions.GetGameRwd(model.reward2);

        iconSpr1.spriteName = rwd1.icon;
        iconSpr1.MakePixelPerfect();
        iconLbl1.text = GlobalFunctions.Append(rwd1.name, " X", rwd1.count);

        // A second reward is shown only when its count is positive. The first reward is then
        // shifted 80 units left to make room, and otherwise it is centered at the origin.
        if (rwd2.count > 0)
        {
            iconSpr2.transform.parent.gameObject.SetActive(true);
            iconSpr1.transform.parent.transform.localPosition = new Vector3(-80, 0, 0);
            iconSpr2.spriteName = rwd2.icon;
            iconSpr2.MakePixelPerfect();
            iconLbl2.text = GlobalFunctions.Append(rwd2.name, " X", rwd2.count);
        }
        else
        {
            iconSpr2.transform.parent.gameObject.SetActive(false);
            iconSpr1.transform.parent.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Uses ParseGameRwd on both reward strings, while Refresh uses GetGameRwd only for display;
    /// the returned values are not read here.
    /// </summary>
    void GetRwd()
    {
        TaskModel model = TaskMgr.S.taskModel;

        GlobalFunctions.GameRwd rwd1 = GlobalFunctions.ParseGameRwd(model.reward1);
        GlobalFunctions.GameRwd rwd2 = GlobalFunctions.ParseGameRwd(model.reward2);
    }



}
