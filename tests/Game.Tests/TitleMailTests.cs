/*
 * Checks the title, mail, notice, settings and super gift flows by starting the menu through
 * TestEnv and clicking its objects by path. Server replies come from a server.json that each test
 * writes into its fresh save folder, and ServerMessages reads back what remains there after the
 * menu acts. The notice tests also point WWW_ROOT at a fresh folder of pictures and clear it in
 * finally, so later tests never read that folder. Static flags that the tests change
 * (NoticeUI.end, billing) are set first and put back afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class TitleMailTests
{
    const string Base = "Camera/MainMenuCommon/BASE/";
    const string Panels = "Camera/PanelManager/";

    /// <summary>
    /// The server file is written inside the prepare callback because TestEnv.StartMenu first calls
    /// Start(null), which makes a new save folder; a file written before that call would land in
    /// the folder of the previous test. signed 0 leaves the player unsigned today, so the menu
    /// opens the sign panel.
    /// </summary>
    static UserData StartMenu(string server, int signed = 1)
    {
        return TestEnv.StartMenu(u =>
        {
            Server(server);
            u.baseData.hasSigned = signed;
        });
    }

    static void Server(string json)
    {
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "server.json"), json);
    }

    // Two notices whose pictures lie in a fresh www root (WWW reads WWW_ROOT per request).
    static string Notices()
    {
        // Each call gets its own root, so pictures from an earlier test can't answer this test's
        // requests.
        string root = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(root, "example.com"));
        Environment.SetEnvironmentVariable("WWW_ROOT", root);
        // The JSON is built by hand: n1 is followed by a comma and n2 closes the array and the
        // object, so exactly two notices are listed, titled "tn1" and "tn2".
        string json = "{\"notices\":[";
        foreach (string id in new string[] { "n1", "n2" })
        {
            // A one-byte file is enough; only its presence at the notice's address is needed.
            File.WriteAllBytes(Path.Combine(root, "example.com", id + ".png"), new byte[] { 1 });
            json += "{\"_id\":\"" + id + "\",\"title\":\"t" + id + "\",\"noticeName\":\"a\",\"url\":\"" + Url(id)
                + "\",\"time\":0}" + (id == "n1" ? "," : "]}");
        }
        return json;
    }

    static string Url(string id)
    {
        return "http://example.com/" + id + ".png";
    }

    static string Mail(string id, string type, string items, string amount)
    {
        // items and amounts pair up by position across ";", so items "D;I_507" with amounts "5;2"
        // give 5 diamonds and 2 of item 507, as MailRowAndCollectAllGrantAndDelete checks.
        return "{\"_id\":\"" + id + "\",\"type\":\"" + type + "\",\"username\":\"u" + id + "\",\"message\":\"hi\","
            + "\"items\":\"" + items + "\",\"amount\":\"" + amount + "\",\"time\":2}";
    }

    static int ServerMessages()
    {
        // Counts the mails still stored on the server, so a deleted mail drops the count.
        return ((List<object>)GameServer.Load()["messages"]).Count;
    }

    [Fact]
    public void TitleSendsANewPlayerToTheOpeningThenTheMenu()
    {
        // The logos are shown one after the other, then the login goes on.
        TestEnv.Start("Title");
        Assert.True(TestEnv.Find("Title/logo").renderer.enabled);
        Engine.Run(1f);
        Assert.True(TestEnv.Find("Title/logo/logo2").renderer.enabled);
        Engine.Run(1.5f);
        // By 2.5 s both logos have shown and the login has sent the new player on to the opening,
        // clearing firstLogin.
        Assert.Equal("Opening", Application.loadedLevelName);
        Assert.Equal(0, UserData.Instance.baseData.firstLogin);
        Assert.True(UserData.Instance.exData1.isLvupFirst);
        Engine.Run(10f);
        Assert.Equal("MainMenu", Application.loadedLevelName);

        // The player is no longer new, so the second load of the title goes straight to the menu.
        Application.LoadLevel("Title");
        Engine.Run(2.5f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void OfflineTitleResetsActivitiesAndRoutesOn()
    {
        TestEnv.Start(null);
        // Written after Start(null) so it lands in the save folder that the title will read.
        Server("{\"online\":false}");
        // A nonzero value that the offline title must reset to 0.
        UserData.Instance.baseData.activePara[1] = 3;
        Application.LoadLevel("Title");
        Engine.Run(2.5f);
        Assert.Equal("Opening", Application.loadedLevelName);
        Assert.Equal(0, UserData.Instance.baseData.activePara[1]);
        StartMenu("{\"online\":false}");
        // Offline there are no mails, so the mail counter stays hidden.
        Assert.False(TestEnv.Find("Camera/MainMenuCommon/mailCntObj").activeSelf);
    }

    [Fact]
    public void NoticeTabListsNoticesAndARowOpensIt()
    {
        try
        {
            StartMenu(Notices());
            TestEnv.Click(Base + "mailBtn");
            TestEnv.Click(Panels + "Panel_Mail/tabs2");
            Engine.Run(0.1f);
            Transform grid = TestEnv.Find(Panels + "Panel_Mail/grid").transform;
            Assert.Equal(2, grid.childCount);
            // Rows follow the order of the list, so the second row is n2.
            Assert.Equal("tn2", grid.GetChild(1).Find("titleLabel").GetComponent<UILabel>().text);
            UICamera.SimulateClick(grid.GetChild(1).gameObject);
            Engine.Run(0.2f);
            Assert.True(TestEnv.IsOpen("Panel_Notice"));
            Assert.Equal(PanelID.PANEL_NOTICEUI, PanelManager.S.GetFrontID());
        }
        finally
        {
            Environment.SetEnvironmentVariable("WWW_ROOT", null);
        }
    }

    [Fact]
    public void NoticesAfterSigningStepThroughAndClose()
    {
        try
        {
            // end is static and can be left true by an earlier test, so it is cleared before the
            // notices run.
            NoticeUI.end = false;
            StartMenu(Notices(), 0);
            TestEnv.Click(Panels + "Panel_Sign/inBtn");
            Engine.Run(0.2f);
            Assert.True(TestEnv.IsOpen("Panel_Notice"));
            // The first tap steps on to the second notice, so the panel stays open; the second tap
            // closes it and sets end.
            TestEnv.Click(Panels + "Panel_Notice/collider");
            Engine.Run(0.2f);
            Assert.True(TestEnv.IsOpen("Panel_Notice"));
            TestEnv.Click(Panels + "Panel_Notice/collider");
            Assert.False(TestEnv.IsOpen("Panel_Notice"));
            Assert.True(NoticeUI.end);
        }
        finally
        {
            Environment.SetEnvironmentVariable("WWW_ROOT", null);
        }
    }

    [Fact]
    public void MailRowAndCollectAllGrantAndDelete()
    {
        // Mail a (type 1) shows in the default tab; mails b and c (type 2) show under tabs1, which
        // is why the grid first holds 1 row and later 2.
        UserData ud = StartMenu("{\"messages\":[" + Mail("a", "1", "C", "100") + "," + Mail("b", "2", "D;I_507", "5;2")
            + "," + Mail("c", "2", "E", "3") + "]}");
        Assert.Equal("3", TestEnv.Text("Camera/MainMenuCommon/mailCntObj"));
        int coins = ud.baseData.coinNum, dia = ud.baseData.sumDiamondNum, crayons = ud.baseData.crayonNum;

        TestEnv.Click(Base + "mailBtn");
        Engine.Run(0.1f);
        Transform grid = TestEnv.Find(Panels + "Panel_Mail/grid").transform;
        Assert.Equal(1, grid.childCount);
        UICamera.SimulateClick(grid.GetChild(0).gameObject);
        Engine.Run(0.1f);
        Assert.Equal(coins + 100, ud.baseData.coinNum);
        // Taking the row granted its 100 coins and deleted it on the server: 3 mails become 2.
        Assert.Equal(2, ServerMessages());

        TestEnv.Click(Panels + "Panel_Mail/tabs1");
        Assert.Equal(2, grid.childCount);
        TestEnv.Click(Panels + "Panel_Mail/allBtn");
        Engine.Run(0.1f);
        Assert.Equal(dia + 5, ud.baseData.sumDiamondNum);
        Assert.Equal(crayons + 3, ud.baseData.crayonNum);
        Assert.Equal(2, ud.playerItems[507].count);
        Assert.Equal(0, ServerMessages());
        // With every mail collected, the server holds none and the grid is hidden.
        Assert.False(TestEnv.Find(Panels + "Panel_Mail/grid").activeSelf);
    }

    [Fact]
    public void SettingsTogglesLoginIdAndExchangeCode()
    {
        // A run's start leaves enable_play off; the menu's music plays again.
        UserData ud = TestEnv.StartMenu(u => MusicPlayer.enable_play = false);
        GameApp.enable_bgm = true;
        GameApp.targetFrame = 30;
        TestEnv.Click(Base + "settingBtn");
        Engine.Step(TestEnv.Frame);
        AudioSource music = TestEnv.Find("MusicPlayer").GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Assert.True(TestEnv.Find(Panels + "Panel_Setting/loginBtn").activeSelf);
        TestEnv.Click(Panels + "Panel_Setting/bgmToggle");
        TestEnv.Click(Panels + "Panel_Setting/smoothToggle");
        Assert.False(GameApp.enable_bgm);
        Assert.False(music.isPlaying);
        // Smooth mode raises the frame rate from 30 to 60; the second toggle puts it back to 30.
        Assert.Equal(60, Application.targetFrameRate);
        TestEnv.Click(Panels + "Panel_Setting/loginBtn");
        Engine.Step(TestEnv.Frame);
        Assert.True(TestEnv.Find(Panels + "Panel_Setting/logoutBtn").activeSelf);
        Assert.False(TestEnv.Find(Panels + "Panel_Setting/loginBtn").activeSelf);
        TestEnv.Click(Panels + "Panel_Setting/smoothToggle");
        TestEnv.Click(Panels + "Panel_Setting/bgmToggle");
        Assert.Equal(30, GameApp.targetFrame);
        Assert.True(GameApp.enable_bgm);
        Assert.True(music.isPlaying);
        Assert.Equal("ID:" + ud.baseData.userId, TestEnv.Text(Panels + "Panel_Setting/useridLabel"));
        TestEnv.Click(Panels + "Panel_Setting/exchangecodeBtn");
        Assert.Equal(PanelID.PANEL_EXCHANGE_CODE, PanelManager.S.GetFrontID());
        // With the sound off, the ready panel's voice is not played.
        TestEnv.Click(Panels + "Panel_Setting/soundToggle");
        TestEnv.Click(Base + "mapBtn");
        TestEnv.Click("*/item_normal#1");
        Assert.True(TestEnv.IsOpen("Panel_LevelReady"));
        Assert.False(TestEnv.Find("ChrSoundManager").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void UnpaidSuperGiftGrantsNothing()
    {
        UserData ud = TestEnv.StartMenu();
        int dia = ud.baseData.sumDiamondNum;
        TestEnv.Click(Base + "giftBtn");
        TestEnv.Click(Panels + "Panel_SuperGift/buyBtn");
        Engine.Run(0.2f);
        // Without payment the panel closes, and the diamonds and the getSuperGift flag stay
        // unchanged.
        Assert.False(TestEnv.Find(Panels + "Panel_SuperGift").activeSelf);
        Assert.Equal(dia, ud.baseData.sumDiamondNum);
        Assert.Equal(0, ud.baseData.getSuperGift);

        // The paid flag is static, so finally turns it off again even if the purchase throws.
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
        // A paid purchase grants 180 diamonds and marks the gift as taken.
        Assert.Equal(dia + 180, ud.baseData.sumDiamondNum);
        Assert.Equal(1, ud.baseData.getSuperGift);
    }
}
