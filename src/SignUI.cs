/*
 * Runs the daily sign-in window. On Start it draws each SignItem against baseData.loginDay and
 * highlights the cell for that day. Clicking the in button records the sign activity, grants that
 * day's reward, closes the window, sets hasSigned and calls RefreshBase. Closing also unloads all
 * panels, shows the main menu base and, when showNotice is set, refreshes the main menu notices.
 */
using UnityEngine;

public class SignUI : GameWindow
{
    [SerializeField]
    private GameObject inBtn;
    [SerializeField]
    private SignItem[] items;
    public bool showNotice = true;
    // Use this for initialization
    protected override void Start()
    {
        base.Start();
        RefreshUI();
        UIEventListener.Get(inBtn).onClick += (g) =>
        {
            UserData.Instance.baseData.AddActivePara(ActivePara.SIGN);
            RefreshRwd();
            CloseSelf();
            UserData.Instance.baseData.hasSigned = 1;
            UserData.Instance.RefreshBase();
        };
    }

    void CloseSelf()
    {
        PanelManager.S.Remove(PanelID.PANEL_SIGN);
		PanelManager.S.UnLoadAll();
		MainMenuCommon.S.ShowBase (true);
        if (showNotice)
        {
            MainMenuCommon.S.RefreshNotice();
        }
    }

    void RefreshUI()
    {
        int day = UserData.Instance.baseData.loginDay;
        for (int i = 0; i < items.Length; i++)
        {
            // items is zero-based while loginDay starts at 1, so day 3 highlights items[2].
            if (i == day - 1)
            {
                items[i].Set(day, true);
            }
            else
            {
                items[i].Set(day, false);
            }
        }
    }

    void RefreshRwd()
    {
        int day = UserData.Instance.baseData.loginDay;
        // Days 1 to 7 each give a fixed reward, and any other day gives nothing. Days 5 and 6 skip
        // RefreshBase here, but the click handler calls it afterwards in every case.
        if (day == 1)
        {
            UserData.Instance.baseData.coinNum += 500;
            UserData.Instance.RefreshBase();
        }
        else if (day == 2)
        {
            UserData.Instance.baseData.coinNum += 800;
            UserData.Instance.RefreshBase();
        }
        else if (day == 3)
        {
            UserData.Instance.baseData.coinNum += 1000;
            UserData.Instance.RefreshBase();
        }
        else if (day == 4)
        {
            UserData.Instance.baseData.sumDiamondNum += 10;
            UserData.Instance.RefreshBase();
        }
        else if (day == 5)
        {
            UserData.Instance.AddItemCnt(510, 1);
        }
        else if (day == 6)
        {
            UserData.Instance.AddItemCnt(508, 1);
        }
        else if (day == 7)
        {
            UserData.Instance.baseData.sumDiamondNum += 20;
            UserData.Instance.RefreshBase();
        }
    }
}
