using UnityEngine;
using Xunit;

public class MainMenuTests
{
    const string Base = "Camera/MainMenuCommon/BASE/";
    const string Panels = "Camera/PanelManager/";

    // The menu entered with the player data set up by prepare (UI tutorial done unless it says).
    static UserData Enter(System.Action<UserData> prepare)
    {
        TestEnv.Start(null);
        UserData ud = UserData.Instance;
        ud.baseData.uiTutorialProgress = 1;
        ud.baseData.hasSigned = 1;
        ud.exData2.isGetBasicGift = true;
        prepare(ud);
        ud.RefreshBase();
        Application.LoadLevel("MainMenu");
        Engine.Run(0.2f);
        return ud;
    }

    static bool Open(string panel)
    {
        GameObject go = Engine.Find(Panels + panel);
        return go != null && go.activeInHierarchy;
    }

    [Theory]
    [InlineData(1, 500, 0)]
    [InlineData(4, 0, 10)]
    [InlineData(7, 0, 20)]
    public void DailySignGivesTheDaysRewardOnce(int day, int coins, int diamonds)
    {
        UserData ud = Enter(u => { u.baseData.loginDay = day; u.baseData.hasSigned = 0; });
        int c = ud.baseData.coinNum, d = ud.baseData.sumDiamondNum;
        Assert.True(Open("Panel_Sign"));
        Assert.Equal("iconBg", TestEnv.Find(Panels + "Panel_Sign/items" + (day - 1) + "/spr").GetComponent<UISprite>().spriteName);
        TestEnv.Click(Panels + "Panel_Sign/inBtn");
        Assert.Equal(c + coins, ud.baseData.coinNum);
        Assert.Equal(d + diamonds, ud.baseData.sumDiamondNum);
        Assert.Equal(1, ud.baseData.hasSigned);

        Application.LoadLevel("MainMenu");
        Engine.Run(0.2f);
        Assert.False(Open("Panel_Sign"));
    }

    [Fact]
    public void StarterGiftIsGrantedOnce()
    {
        UserData ud = Enter(u => { u.exData2.isGetBasicGift = false; });
        int dia = ud.baseData.sumDiamondNum;
        Assert.True(Open("Panel_BasicRwd"));
        TestEnv.Click(Panels + "Panel_BasicRwd/okBtn");
        Assert.Equal(dia + 100, ud.baseData.sumDiamondNum);
        Assert.Equal(10, ud.playerItems[507].count);
        Assert.True(ud.exData2.isGetBasicGift);
        Application.LoadLevel("MainMenu");
        Engine.Run(0.5f);
        Assert.False(Open("Panel_BasicRwd"));
    }

    [Fact]
    public void SingleTaskThenRandomAndRefreshRules()
    {
        UserData ud = Enter(u => { u.exData.taskProgress = 1; });
        TestEnv.Click(Base + "taskBtn");
        Assert.Equal(SingletaskManager.S.dic[1].description, TestEnv.Find(Panels + "Panel_TASK/descLabel").GetComponent<UILabel>().text);
        int coins = ud.baseData.coinNum;
        TestEnv.Click(Panels + "Panel_TASK/refreshBtn");
        Assert.Equal(1, ud.exData.taskProgress);
        Assert.Equal(coins, ud.baseData.coinNum);

        int past = SingletaskManager.S.dic.Count + 1;
        ud = Enter(u => { u.exData.taskProgress = past; u.baseData.coinNum = 1000; });
        Assert.Equal(TaskMgr.TaskMode.RANDOM, TaskMgr.S.taskMode);
        TestEnv.Click(Base + "taskBtn");
        TestEnv.Click(Panels + "Panel_TASK/refreshBtn");
        Assert.Equal(past, ud.exData.taskProgress);
        Assert.Equal(1000, ud.baseData.coinNum);
        ud.baseData.coinNum = 5000;
        TestEnv.Click(Panels + "Panel_TASK/refreshBtn");
        Assert.Equal(past + 1, ud.exData.taskProgress);
        Assert.Equal(4000, ud.baseData.coinNum);
    }

    [Fact]
    public void DoneTaskRewardMovesToTheNextTask()
    {
        UserData ud = Enter(u => { u.exData.taskProgress = 1; u.exData.taskDoneCnt = 1; });
        int coins = ud.baseData.coinNum;
        Assert.True(Open("Panel_TaskRwd"));
        TestEnv.Click(Panels + "Panel_TaskRwd/okBtn");
        Assert.Equal(coins + 500, ud.baseData.coinNum);
        Assert.Equal(2, ud.exData.taskProgress);
        Assert.Equal(0, ud.exData.taskDoneCnt);
        Assert.Equal(SingletaskManager.S.dic[2].description, TestEnv.Find(Panels + "Panel_TASK/descLabel").GetComponent<UILabel>().text);
    }

    [Fact]
    public void UITutorForwardsAPointerTapToTheButton()
    {
        TutorialUI.tStep = 1;
        Enter(u => { u.baseData.uiTutorialProgress = 0; });
        Assert.True(Open("Panel_Tutorial"));
        TestEnv.Click(Panels + "Panel_Tutorial/backBg");
        Engine.Run(1.2f);
        Assert.Equal(2, TutorialUI.tStep);
        TestEnv.Click(Panels + "Panel_Tutorial/backBg");
        Assert.Equal(TutorialUI.TutorState.POINT, TutorialUI.S.state);

        Input.mousePosition = new Vector3(568, 320, 0);
        TestEnv.Click(Panels + "Panel_Tutorial/backBg");
        Assert.False(Open("Panel_LevelMap"));
        Input.mousePosition = new Vector3(268, 170, 0);
        TestEnv.Click(Panels + "Panel_Tutorial/backBg");
        Assert.True(Open("Panel_LevelMap"));
        Assert.Equal(GameMode.LevelModel, GameApp.gameMode);
        Assert.Equal(3, TutorialUI.tStep);
    }
}
