// Stand-in for the sign-in, share and analytics SDK bridge: prints what it would send; the Weibo
// sign-in is kept in server.json ("weibo").
using System.Collections.Generic;
using UnityEngine;

public class SdkUtils
{
    static SdkUtils instance;

    public static SdkUtils Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SdkUtils();
            }
            return instance;
        }
    }

    public bool IsLoginWeibo
    {
        get
        {
            return true.Equals(GameServer.Load()["weibo"]);
        }
    }

    public void SinaWeiboOnAuth()
    {
        Debug.Log("SdkUtils: Weibo sign-in");
        SetWeibo(true);
    }

    public void SinaOnLogout()
    {
        Debug.Log("SdkUtils: Weibo sign-out");
        SetWeibo(false);
    }

    public void WeixinWebPageShare(string text)
    {
        Debug.Log("SdkUtils: WeChat share: " + text);
    }

    public void ShinTDGAMissionOnBegin(string mission)
    {
        Debug.Log("SdkUtils: analytics mission begin: " + mission);
    }

    public void ShinSetTDGAAccount()
    {
        Debug.Log("SdkUtils: analytics account set");
    }

    static void SetWeibo(bool login)
    {
        Dictionary<string, object> data = GameServer.Load();
        data["weibo"] = login;
        GameServer.Save(data);
    }
}
