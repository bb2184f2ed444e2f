// Stand-in for the account SDK: the total user count and the registered flag come from
// server.json ("totalUser", "registered").
using System;
using System.Collections.Generic;
using UnityEngine;

public class LoginUtils
{
    public class UserInfo
    {
        public int gameTotalUser;
    }

    static LoginUtils instance;

    public static LoginUtils Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new LoginUtils();
            }
            return instance;
        }
    }

    public UserInfo CurrentUserInfo
    {
        get
        {
            UserInfo info = new UserInfo();
            info.gameTotalUser = Convert.ToInt32(GameServer.Load()["totalUser"]);
            return info;
        }
    }

    public bool IsGoRegister()
    {
        return !true.Equals(GameServer.Load()["registered"]);
    }

    public void OnGoRegister()
    {
        Debug.Log("LoginUtils: register");
        Dictionary<string, object> data = GameServer.Load();
        data["registered"] = true;
        GameServer.Save(data);
    }
}
