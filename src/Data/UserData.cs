/*
 * Keeps one player-data component alive across scenes and loads every saved part the first time
 * Instance is read, filling in defaults for anything never saved. Characters, levels and items are
 * read per id from the configuration tables' keys, so only ids in those tables are loaded or
 * saved. Every change helper ends in Save, which rewrites all keys and flushes PlayerPrefs.
 * Instance must be read only once the character, level and item managers have their tables,
 * because Load indexes them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's data, on the root object "UserData" kept across scenes. Each part is saved as
/// JSON under its own PlayerPrefs key; characters, levels and items one key each.
/// </summary>
public class UserData : MonoBehaviour
{
    static UserData instance;

    public BaseData baseData;
    public ExData exData;
    public ExData1 exData1;
    public ExData2 exData2;
    public List<CharacterData> allCharacterArray;
    public Dictionary<int, LevelData> levelItems;
    public Dictionary<int, PlayerItem> playerItems;
    bool loaded;

    public static UserData Instance
    {
        get
        {
            // Finds or creates the named root object and reuses its component, so a copy placed in
            // a scene becomes the instance.
            if (instance == null)
            {
                GameObject go = GameObject.Find("UserData");
                if (go == null)
                {
                    go = new GameObject("UserData");
                }
                instance = go.GetComponent<UserData>();
                if (instance == null)
                {
                    instance = go.AddComponent<UserData>();
                }
            }
            // Checked on every access, so data loads once even when Awake set the instance before
            // anyone read it.
            if (!instance.loaded)
            {
                instance.Load();
            }
            return instance;
        }
    }

    void Awake()
    {
        // A second copy arriving with a new scene destroys itself, leaving the first instance and
        // its loaded data in place.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        if (GetComponent<NativeCallBack>() == null)
        {
            gameObject.AddComponent<NativeCallBack>();
        }
        if (GetComponent<ShowFPS>() == null)
        {
            gameObject.AddComponent<ShowFPS>();
        }
    }

    void Load()
    {
        // Set first, so a nested read of Instance during loading does not call Load again.
        loaded = true;
        baseData = Read<BaseData>("base");
        exData = Read<ExData>("ex");
        exData1 = Read<ExData1>("ex1");
        exData2 = Read<ExData2>("ex2");
        // No saved base record means a new player: a starting balance and a random eight-digit id
        // from 10000000 to 99999998, since Random.Range's int upper bound is excluded.
        if (baseData == null)
        {
            baseData = new BaseData();
            baseData.firstLogin = 1;
            baseData.coinNum = 1000;
            baseData.sumDiamondNum = 20;
            baseData.crayonNum = 5;
            baseData.entrainceNum = 5;
            baseData.freeDayEntrance = 1;
            baseData.userId = Random.Range(10000000, 99999999).ToString();
        }
        if (exData == null)
        {
            exData = new ExData();
            exData.taskProgress = 1;
            exData.goldEntrance = 1;
        }
        if (exData1 == null)
        {
            exData1 = new ExData1();
            exData1.limitPayType = 1;
        }
        if (exData2 == null)
        {
            exData2 = new ExData2();
        }

        allCharacterArray = new List<CharacterData>();
        foreach (int id in CharacterManager.S.dic.Keys)
        {
            CharacterData cd = Read<CharacterData>("chr_" + id);
            if (cd == null)
            {
                cd = new CharacterData();
                cd.characterID = (PlayerCharacter)id;
                cd.skillLevel = 1;
                // Only the default character starts unlocked; the others begin at level 1 with
                // skill level 1.
                cd.unlockCheck = cd.characterID == PlayerCharacter.CHR_DEFAULT;
                cd.SetLv(1);
            }
            allCharacterArray.Add(cd);
        }
        levelItems = new Dictionary<int, LevelData>();
        foreach (int id in LevelManager.S.dic.Keys)
        {
            LevelData ld = Read<LevelData>("level_" + id);
            // A level is stored only once it is won, so levelItems.ContainsKey tells whether that
            // level is won.
            if (ld != null)
            {
                levelItems.Add(id, ld);
            }
        }
        playerItems = new Dictionary<int, PlayerItem>();
        foreach (int id in ItemManager.S.dic.Keys)
        {
            PlayerItem pi = Read<PlayerItem>("item_" + id);
            if (pi != null)
            {
                playerItems.Add(id, pi);
            }
        }
    }

    static T Read<T>(string key) where T : class
    {
        // A missing key returns null, so Load can choose the defaults.
        if (!PlayerPrefs.HasKey(key))
        {
            return null;
        }
        return JsonUtility.FromJson<T>(PlayerPrefs.GetString(key));
    }

    /// <summary>
    /// Writes every part on each call, whatever changed, so the cost grows with the number of
    /// characters, levels and items.
    /// </summary>
    void Save()
    {
        PlayerPrefs.SetString("base", JsonUtility.ToJson(baseData));
        PlayerPrefs.SetString("ex", JsonUtility.ToJson(exData));
        PlayerPrefs.SetString("ex1", JsonUtility.ToJson(exData1));
        PlayerPrefs.SetString("ex2", JsonUtility.ToJson(exData2));
        foreach (CharacterData cd in allCharacterArray)
        {
            PlayerPrefs.SetString("chr_" + (int)cd.characterID, JsonUtility.ToJson(cd));
        }
        foreach (KeyValuePair<int, LevelData> kv in levelItems)
        {
            PlayerPrefs.SetString("level_" + kv.Key, JsonUtility.ToJson(kv.Value));
        }
        foreach (KeyValuePair<int, PlayerItem> kv in playerItems)
        {
            PlayerPrefs.SetString("item_" + kv.Key, JsonUtility.ToJson(kv.Value));
        }
        PlayerPrefs.Save();
        if (MainMenuCommon.S != null)
        {
            MainMenuCommon.S.RefreshTitle();
        }
    }

    /// <summary>
    /// RefreshBase, RefreshItem and RefreshChrInfo all end in the same full Save.
    /// </summary>
    public void RefreshBase()
    {
        Save();
    }

    public void RefreshItem()
    {
        Save();
    }

    public void RefreshChrInfo(PlayerCharacter chr)
    {
        Save();
    }

    /// <summary>
    /// Linear search over the loaded characters; returns null for an id that is not in the
    /// character table.
    /// </summary>
    public CharacterData FindCharacter(PlayerCharacter chr)
    {
        foreach (CharacterData cd in allCharacterArray)
        {
            if (cd.characterID == chr)
            {
                return cd;
            }
        }
        return null;
    }

    public void AddItemCnt(int id, int n)
    {
        // n is added as given, so a negative n lowers the count.
        if (playerItems.ContainsKey(id))
        {
            playerItems[id].count += n;
        }
        else
        {
            playerItems.Add(id, new PlayerItem(id, n));
        }
        RefreshItem();
    }

    public int GetMapStarsCnt(int map)
    {
        int cnt = 0;
        foreach (KeyValuePair<int, LevelData> kv in levelItems)
        {
            // A level id holds its map in the hundreds, e.g. level 203 counts toward map 2; each
            // star field adds its 0 or 1.
            if (kv.Key / 100 == map)
            {
                cnt += kv.Value.star1 + kv.Value.star2 + kv.Value.star3;
            }
        }
        return cnt;
    }

    public bool GetMapRwd(int map)
    {
        return baseData.mapRwd.Contains(map);
    }

    public void UpdateMapRwd(int map, int v)
    {
        // Same remove-then-add as the slot list: the map appears once when v is 1 and is absent
        // for any other v.
        baseData.mapRwd.Remove(map);
        if (v == 1)
        {
            baseData.mapRwd.Add(map);
        }
        RefreshBase();
    }
}
