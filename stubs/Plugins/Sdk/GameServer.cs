// Stand-in for the game's server client: the server's state is the JSON file server.json under
// Application.persistentDataPath (see README); answers come on the next frame as a WWW whose text
// is {"data":[...]}, or with an error while "online" is not true.
using System;
using System.Collections.Generic;
using System.IO;
using MiniJSON;
using UnityEngine;

public class GameServer
{
    static GameServer instance;

    public static GameServer Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameServer();
            }
            return instance;
        }
    }

    static string FilePath
    {
        get
        {
            return Path.Combine(Application.persistentDataPath, "server.json");
        }
    }

    // The file's content, missing keys at their defaults (the SDK stand-ins read their settings here).
    public static Dictionary<string, object> Load()
    {
        Dictionary<string, object> data = null;
        if (File.Exists(FilePath))
        {
            data = Json.Deserialize(File.ReadAllText(FilePath)) as Dictionary<string, object>;
        }
        if (data == null)
        {
            data = new Dictionary<string, object>();
        }
        Default(data, "online", true);
        Default(data, "registered", false);
        Default(data, "weibo", false);
        Default(data, "totalUser", 10000L);
        Default(data, "messages", new List<object>());
        Default(data, "notices", new List<object>());
        return data;
    }

    static void Default(Dictionary<string, object> data, string key, object value)
    {
        if (!data.ContainsKey(key))
        {
            data[key] = value;
        }
    }

    public static void Save(Dictionary<string, object> data)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(FilePath, Json.Serialize(data));
    }

    public static bool checkConnection()
    {
        return true.Equals(Load()["online"]);
    }

    public void GetMessage(Action<WWW> cb)
    {
        Answer("messages", cb);
    }

    public void GetNotice(int type, Action<WWW> cb)
    {
        Answer("notices", cb);
    }

    public void deleteOneMessage(string id)
    {
        Delete(delegate (Dictionary<string, object> m)
        {
            return Convert.ToString(m["_id"]) == id;
        });
    }

    // Type 1 takes the friend messages (type "1"), type 2 all others.
    public void deleteAllMessage(int type, Action<WWW> cb)
    {
        Delete(delegate (Dictionary<string, object> m)
        {
            return (Convert.ToString(m["type"]) == "1") == (type == 1);
        });
        Answer("messages", cb);
    }

    void Delete(Predicate<Dictionary<string, object>> match)
    {
        Dictionary<string, object> data = Load();
        if (!true.Equals(data["online"]))
        {
            return;
        }
        List<object> messages = (List<object>)data["messages"];
        messages.RemoveAll(delegate (object m)
        {
            return match((Dictionary<string, object>)m);
        });
        Save(data);
    }

    void Answer(string list, Action<WWW> cb)
    {
        Dictionary<string, object> data = Load();
        Dictionary<string, object> answer = new Dictionary<string, object>();
        answer["data"] = data[list];
        WWW www = WWW.FromText("server/" + list, "", "couldn't connect to host");
        if (true.Equals(data["online"]))
        {
            www = WWW.FromText("server/" + list, Json.Serialize(answer), null);
        }
        NextFrame.Call(delegate
        {
            cb(www);
        });
    }
}
