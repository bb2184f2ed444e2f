using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class TitleMailTests
{
    const string Base = "Camera/MainMenuCommon/BASE/";
    const string Panels = "Camera/PanelManager/";

    // A player past the UI tutorial, signed today and with the starter gift, on the menu.
    static UserData StartMenu(string server)
    {
        TestEnv.Start(null);
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "server.json"), server);
        UserData ud = UserData.Instance;
        ud.baseData.uiTutorialProgress = 1;
        ud.baseData.hasSigned = 1;
        ud.exData2.isGetBasicGift = true;
        ud.RefreshBase();
        Application.LoadLevel("MainMenu");
        Engine.Run(0.2f);
        return ud;
    }

    static string Mail(string id, string type, string items, string amount)
    {
        return "{\"_id\":\"" + id + "\",\"type\":\"" + type + "\",\"username\":\"u" + id + "\",\"message\":\"hi\","
            + "\"items\":\"" + items + "\",\"amount\":\"" + amount + "\",\"time\":2}";
    }

    static int ServerMessages()
    {
        return ((List<object>)GameServer.Load()["messages"]).Count;
    }

    [Fact]
    public void TitleSendsANewPlayerToTheOpeningThenTheMenu()
    {
        TestEnv.Start("Title");
        Engine.Run(0.5f);
        Assert.Equal("Opening", Application.loadedLevelName);
        Assert.Equal(0, UserData.Instance.baseData.firstLogin);
        Assert.True(UserData.Instance.exData1.isLvupFirst);
        Engine.Run(10f);
        Assert.Equal("MainMenu", Application.loadedLevelName);

        Application.LoadLevel("Title");
        Engine.Run(0.5f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void MailRowAndCollectAllGrantAndDelete()
    {
        UserData ud = StartMenu("{\"messages\":[" + Mail("a", "1", "C", "100") + "," + Mail("b", "2", "D;I_507", "5;2")
            + "," + Mail("c", "2", "E", "3") + "]}");
        Assert.Equal("3", TestEnv.Find("Camera/MainMenuCommon/mailCntObj").GetComponent<UILabel>().text);
        int coins = ud.baseData.coinNum, dia = ud.baseData.sumDiamondNum, crayons = ud.baseData.crayonNum;

        TestEnv.Click(Base + "mailBtn");
        Engine.Run(0.1f);
        Transform grid = TestEnv.Find(Panels + "Panel_Mail/grid").transform;
        Assert.Equal(1, grid.childCount);
        UICamera.SimulateClick(grid.GetChild(0).gameObject);
        Engine.Run(0.1f);
        Assert.Equal(coins + 100, ud.baseData.coinNum);
        Assert.Equal(2, ServerMessages());

        TestEnv.Click(Panels + "Panel_Mail/tabs1");
        Assert.Equal(2, grid.childCount);
        TestEnv.Click(Panels + "Panel_Mail/allBtn");
        Engine.Run(0.1f);
        Assert.Equal(dia + 5, ud.baseData.sumDiamondNum);
        Assert.Equal(crayons + 3, ud.baseData.crayonNum);
        Assert.Equal(2, ud.playerItems[507].count);
        Assert.Equal(0, ServerMessages());
        Assert.False(TestEnv.Find(Panels + "Panel_Mail/grid").activeSelf);
    }

    [Fact]
    public void SettingsTogglesAndLogin()
    {
        StartMenu("{}");
        GameApp.enable_bgm = true;
        GameApp.targetFrame = 30;
        TestEnv.Click(Base + "settingBtn");
        Engine.Step(TestEnv.Frame);
        Assert.True(TestEnv.Find(Panels + "Panel_Setting/loginBtn").activeSelf);
        TestEnv.Click(Panels + "Panel_Setting/bgmToggle");
        TestEnv.Click(Panels + "Panel_Setting/smoothToggle");
        Assert.False(GameApp.enable_bgm);
        Assert.Equal(60, Application.targetFrameRate);
        TestEnv.Click(Panels + "Panel_Setting/loginBtn");
        Engine.Step(TestEnv.Frame);
        Assert.True(TestEnv.Find(Panels + "Panel_Setting/logoutBtn").activeSelf);
        Assert.False(TestEnv.Find(Panels + "Panel_Setting/loginBtn").activeSelf);
        TestEnv.Click(Panels + "Panel_Setting/smoothToggle");
        TestEnv.Click(Panels + "Panel_Setting/bgmToggle");
        Assert.Equal(30, GameApp.targetFrame);
        Assert.True(GameApp.enable_bgm);
    }

    [Fact]
    public void UnpaidSuperGiftGrantsNothing()
    {
        UserData ud = StartMenu("{}");
        int dia = ud.baseData.sumDiamondNum;
        TestEnv.Click(Base + "giftBtn");
        TestEnv.Click(Panels + "Panel_SuperGift/buyBtn");
        Engine.Run(0.2f);
        Assert.False(TestEnv.Find(Panels + "Panel_SuperGift").activeSelf);
        Assert.Equal(dia, ud.baseData.sumDiamondNum);
        Assert.Equal(0, ud.baseData.getSuperGift);

        BillingSdk.SetPaidForTest(true);
        try
        {
            TestEnv.Click(Base + "giftBtn");
            TestEnv.Click(Panels + "Panel_SuperGift/buyBtn");
            Engine.Run(0.2f);
        }
        finally
        {
            BillingSdk.SetPaidForTest(false);
        }
        Assert.Equal(dia + 180, ud.baseData.sumDiamondNum);
        Assert.Equal(1, ud.baseData.getSuperGift);
    }

    [Fact]
    public void MessageAndNoticeRefuseAMalformedEntry()
    {
        Dictionary<string, object> m = MiniJSON.Json.Deserialize(Mail("x", "1", "C", "5")) as Dictionary<string, object>;
        Message msg = new Message();
        Assert.True(msg.readMessageItemData(m));
        Assert.Equal(2, msg.time);
        m["time"] = "soon";
        Assert.False(new Message().readMessageItemData(m));
        m.Remove("time");
        Assert.False(new Message().readMessageItemData(m));

        Dictionary<string, object> n = new Dictionary<string, object>();
        n["_id"] = "n1";
        n["title"] = "t";
        n["noticeName"] = "name";
        n["url"] = "http://example.com/n1.png";
        n["time"] = 0L;
        Assert.True(new Notice().readNoticeItemData(n));
        n.Remove("url");
        Assert.False(new Notice().readNoticeItemData(n));
    }
}
