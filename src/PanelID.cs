/*
 * PanelID is a string-backed key that names panel prefabs under Resources/Prefabs. PanelManager
 * instantiates those prefabs on demand as children of itself and caches them by ID; Remove only
 * deactivates them, and UnLoadAll destroys them. Depth is stored as local z = -10 × deep, and
 * GetFrontID treats the active panel with the lowest z as the front one. currLevel records which
 * level-type panel is current, and MainMenuCommon's close button relies on that.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Implicit conversions let a string be passed wherever a PanelID is expected, and the reverse.
/// Comparing a PanelID with one of the string constants below converts it to string, so it compares
/// text.
/// </summary>
public struct PanelID
{
    /// <summary>
    /// The default struct equality compares this field, so two IDs with the same text are the same
    /// dictionary key.
    /// </summary>
    private string V;

    public PanelID(string aa)
    {
        V = aa;
    }

    public override string ToString()
    {
        return V;
    }

    public static implicit operator string(PanelID id)
    {
        return id.ToString();
    }

    public static implicit operator PanelID(string id)
    {
        return new PanelID(id);
    }

    /// <summary>
    /// The constants are prefab names, and Load resolves them as "Prefabs/" + name.
    /// </summary>
    public static string  
    PANEL_POPUP = "Panel_Popup",
    PANEL_LOADING = "Panel_Loading",
    PANEL_SETTING = "Panel_Setting",
    PANEL_MESSAGE = "Panel_Message_Or_Friend",
    PANEL_BUY = "Panel_ItemBuy_PopUp",
    PANEL_CHAR = "Panel_PopUpCharaSelect",

    PANEL_MAIN = "Panel_Main",
    PANEL_ENDLESS_LOOP = "Panel_Loop_Pattern",
    PANEL_BASE = "Panel_Base",

    PANEL_LEVEL_MAP = "Panel_LevelMap",
    PANEL_LEVEL_READY = "Panel_LevelReady",
    PANEL_LEVEL_CHAR = "Panel_LevelCharacters",
    PANEL_LEVEL_CULTURE = "Panel_LevelCulture",

    PANEL_LEVEL_RWD = "Panel_LevelRwd",
    PANEL_LEVEL_RWD_NOTICE = "Panel_LevelRwd_Notice",

    PANEL_LEVEL_ENTRANCE = "Panel_Entrance",
    PANEL_GOLD_ENTRANCE = "Panel_GoldEntrance",

    POPUP_STORE_COIN = "Popup_Store_Coin",
    POPUP_STORE_DIAMOND = "Popup_Store_Diamond",
    POPUP_IOS_DIAMOND = "Popup_iOS_Diamond",
    POPUP_STORE_POWER = "Panel_Store_Power",
    POPUP_STORE_ENTRANCE = "Panel_Store_Entrance",
    NOTICE_STORE_LACK = "Notice_Store_Lack",
    POPUP_NOTICE = "Popup_Notice",
    PANEL_MAIL = "Panel_Mail",
    PANEL_ACTIVE = "Panel_Active",
    PANEL_SUPERGIFT = "Panel_SuperGift",
    PANEL_ITEMGIFT = "Panel_ItemGift",//礼包折扣界面
    PANEL_CHARGIFT = "Panel_CharGift",
    PANEL_GOLDVIP = "Panel_GoldVip",
    PANEL_TIMEGIFT = "Panel_timegift",
    PANEL_ENDLESSGIFT = "Panel_EndlessGift",
    PANEL_GETITEM = "Panel_GetItem",
    PANEL_GETRWD = "Panel_GetRwd",


    PANEL_TUTOR = "Panel_Tutorial",
    PANEL_WORLDRANK_REWARD = "WorldRank_Reward",//世界排行榜领奖面板
    PANEL_SIGN = "Panel_Sign",
    PANEL_NOTICEUI = "Panel_Notice",                //全局消息
    PANEL_CHRINFO = "Panel_CharacterInfo",
    PANEL_TASK = "Panel_TASK",//任务界面
    PANEL_TASK_RWD = "Panel_TaskRwd",
    PANEL_BASIC_RWD = "Panel_BasicRwd",//基地通关奖励
    PANEL_EXCHANGE_CODE = "Panel_ExchangeCode",
    PANEL_DISCOUNT_STORE = "Panel_DiscountStore",//折扣机器出口界面
    GAME_QUEST = "Game_Quest",
    GAME_RECOVERY = "Game_Recovery",
    GAME_RECORD = "Game_NewRecord",
    GAME_QUESTEND = "Game_QuestEnd",
    GAME_REWARD = "Game_Lottery",
    GAME_CHRRECOVERY = "Game_CHR_Recovery",
    GAME_TEAMRECOVERY = "Game_TEAM_Recovery",
    GAME_SPRINT = "Game_SPRINT",
    GAME_RANK = "Game_Rank",
    GAME_ACTION = "Game_Action";

    public static string POPUP_PLAYER_INFO = "Popup_Player_Info";
}

/// <summary>
/// 面板总管理
/// 加载面板 销毁面板
/// 初始化面板   统一管理面板软链接
/// </summary>
public class PanelManager : MonoBehaviour
{
    public static PanelManager S = null;

    void Awake()
    {
        S = this;
        // Created here, so Load and the other methods need Awake to have run first.
        list = new Dictionary<PanelID, GameObject>();
    }

    void OnDestroy()
    {
        UnLoadAll();
        S = null;
    }

    //整体字典
    public Dictionary<PanelID, GameObject> list;
    /// <summary>
    /// Only the panels listed in OnLoadPanel set this on load; Remove and GetFrontID can set it to
    /// any panel.
    /// </summary>
    public PanelID currLevel = PanelID.PANEL_BASE;

    public bool Contain(PanelID id)
    {
        return list.ContainsKey(id);
    }

    public bool ContainActive(PanelID id)
    {
        if (list.ContainsKey(id))
        {
            // A cached panel that is deactivated reports false, even though it is still in the
            // list.
            return list[id].gameObject.active;
        }
        else return false;
    }

    public GameObject Get(PanelID id)
    {
        // Same as Load with depth 1: it creates or reactivates the panel, moves it to z = -10 and
        // may change currLevel.
        return Load(id);
    }

    /// <summary>
    /// The front panel is the active one with the lowest z, below 100. For example, a panel at
    /// depth 30 (z = -300) beats one at depth 1 (z = -10). When z values tie, the first one found
    /// wins. With no active panel, the result is PANEL_BASE.
    /// </summary>
    public PanelID GetFrontID()
    {
        PanelID targetID = PanelID.PANEL_BASE;
        float compareZ = 100;
        foreach (var keyValue in list)
        {
            if ((keyValue.Value != null) && keyValue.Value.active)
            {
                Vector3 pos = keyValue.Value.transform.localPosition;
                if (pos.z < compareZ)
                {
                    compareZ = pos.z;
                    targetID = keyValue.Key;
                }
            }
        }
        return targetID;
    }

    public bool IsOpenPanel(PanelID ID)
    {
        foreach (var keyValue in list)
        {
            if ((keyValue.Value != null) && keyValue.Value.active)
            {
                if ((string)keyValue.Key == (string)ID)
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 初始化面板，调用到此的均为“全场景”通用界面
    /// 将其存储于一个列表中
    /// </summary>
    /// <param name="id"></param>
    public GameObject Load(PanelID id, int deep = 1, bool eff = false)
    {
        // Runs first, so currLevel changes even when the prefab is missing and null is returned.
        OnLoadPanel(id);

        if (!list.ContainsKey(id))
        {
            Object prefab = Resources.Load("Prefabs/" + (string)id);

            if (prefab == null)
            {
                Debug.LogError("panel id: " + id);
                return null;
            }

            GameObject go = Instantiate(prefab) as GameObject;
            go.transform.parent = transform;
            // Deeper panels sit at more negative z, which is why GetFrontID treats them as nearer
            // the front.
            go.transform.localPosition = new Vector3(0, 0, -10 * deep);
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.identity;
            go.name = id.ToString();
            go.layer = gameObject.layer;
            list.Add(id, go);

            if (eff) PlayShakeEff(go);

            return go;
        }
        else
        {
            // A cached panel is reused: it is reactivated and moved to the depth of this call,
            // with no new instantiation.
            list[id].gameObject.SetActive(true);
            list[id].transform.localPosition = new Vector3(0, 0, -10 * deep);
            if (eff) PlayShakeEff(list[id]);
            return list[id];
        }
    }

    public bool Remove(PanelID id)
    {
        if (list.ContainsKey(id))
        {

            Debug.LogWarning("close panel: " + list[id].gameObject.name);
            // Only deactivated; it stays cached, and the next Load reuses it.
            list[id].gameObject.SetActive(false);
            currLevel = GetFrontID();
            return true;
        }
        Debug.LogWarning("panel manager warning, id: " + id);
        return false;

    }

    public void UnLoadAll()
    {
        foreach (var kvPair in list)
        {
            // Destroys every cached instance and empties the cache so the prefab assets can be
            // unloaded.
            Destroy(kvPair.Value);
        }
        list.Clear();
        Resources.UnloadUnusedAssets();
    }



    /// <summary>
    /// 装载页面时，将其记录
    /// </summary>
    /// <param name="panelid"></param>
    public void OnLoadPanel(PanelID panelid)
    {
        // Only main, level-ready, level-map and level-characters become the current level when
        // loaded.
        if (panelid == PanelID.PANEL_MAIN ||
            panelid == PanelID.PANEL_LEVEL_READY ||
            panelid == PanelID.PANEL_LEVEL_MAP ||
            panelid == PanelID.PANEL_LEVEL_CHAR)
            currLevel = panelid;
    }

    //UI特效：从小到大,由于程序代码打开会导致闪现,修改2016/2/18
    public void PlayOpenEff(GameObject g)
    {
        Vector3 swape = Vector3.one;
        // Starts at 10% scale and eases in to full size over 0.3 s.
        g.transform.localScale = swape * 0.1f;
        UITweener tween = TweenScale.Begin(g, 0.3f, swape);
        tween.method = UITweener.Method.EaseIn;
    }

    //UI特效：从大到小弹动
    void PlayShakeEff(GameObject g)
    {
        Vector3 swape = Vector3.one;
        // Starts at 60% scale and bounces to full size over 0.4 s; Load uses this when eff is
        // true.
        g.transform.localScale = swape * 0.6f;
        UITweener tween = TweenScale.Begin(g, 0.4f, swape);
        tween.method = UITweener.Method.BounceIn;
    }

}
