/*
 * Places one level node on a map ball and handles taps on it. Refresh positions and rotates the
 * node from the level model and marks it cleared, current or locked against lastLevel, showing
 * saved stars. It hands the current level to GameMap for highlighting. Drags and releases are
 * forwarded to GameMap to spin the ball. A tap checks crayons, routes special levels to the
 * entrance panel and enforces star gates with a 10-diamond unlock; GoLevel opens the ready panel
 * and closes the map.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MapItem : MonoBehaviour
{ 
    const int screenWidth = 1136;
    [SerializeField]
    private UISprite iconSpr;
    [SerializeField]
    private UISprite[] starSpr;
    [SerializeField]
    private UILabel numLabel;
    [SerializeField]
    private UISprite freeSpr;
    /// <summary>
    /// A node counts as cleared when levelid is below lastid, current when the two are equal, and
    /// locked when levelid is greater.
    /// </summary>
    public int levelid = 101;
    public int lastid = 101;
    public float rotateAngle = 0;

    public void Refresh(int _levelid,int lastLevel)
    {
        int mapId = _levelid / 100;
        levelid = _levelid;
        lastid = lastLevel;
        freeSpr.enabled = false;
        LevelModel model = LevelManager.S.dic[levelid];
        
        this.transform.localPosition = new Vector3(model.x, model.y, 0);
        //头向左
        rotateAngle = Mathf.Atan2(model.y, model.x) * 57.29578f;
        this.transform.localEulerAngles = new Vector3(0, 0,- 90 + rotateAngle);
        
        // The object name encodes the type: 2 is boss, 3 is special, and everything else is
        // normal.
        if (model.type == 2)
            this.name = "item_boss";
        else if (model.type == 3)
            this.name = "item_spacial";
        else this.name = "item_normal";
        for (int i = 0; i < 3; i++)
        {
            starSpr[i].enabled = false;
            
        }
        // The number appears only on cleared nodes, and only normal type 1 levels get text: level
        // 105 shows 5.
        this.numLabel.enabled = _levelid < lastLevel;
        numLabel.text = model.type == 1 ? (_levelid % 100).ToString() : string.Empty;
        // Cleared nodes show their three stars only when a saved record exists, each filled
        // according to its flag.
        if (_levelid < lastLevel)
        {
            iconSpr.spriteName = model.type == 1 ? "level_general" : "level_boss";
            if (UserData.Instance.levelItems.ContainsKey(levelid))
            {
                LevelData data = UserData.Instance.levelItems[levelid];
                starSpr[0].enabled = true;
                starSpr[1].enabled = true;
                starSpr[2].enabled = true;
                starSpr[0].spriteName = data.star1 == 1 ? "star" : "star2";
                starSpr[1].spriteName = data.star2 == 1 ? "star" : "star2";
                starSpr[2].spriteName = data.star3 == 1 ? "star" : "star2";
               
            }
        }
        else if (_levelid == lastLevel)
        {
            iconSpr.spriteName = model.type == 1 ? "level_general" : "level_boss";
            // The current level asks the parent GameMap to highlight this node.
            NGUITools.FindInParents<GameMap>(gameObject).SetShin(this);
        }
        else
        {
            iconSpr.spriteName = model.type == 1 ? "level_empty" : "level_boss";
        }
        // Special levels use their own icon whatever their state.
        if (model.type == 3)
        {
            iconSpr.spriteName = "level_specail";

        }
        iconSpr.MakePixelPerfect();
        RefreshFree();
    }
    /// <summary>
    /// Only turns the free marker on. Refresh resets it to off before calling this, so a later call
    /// on its own will not hide it.
    /// </summary>
    public void RefreshFree()
    {
        LevelModel model = LevelManager.S.dic[levelid];
        UserData data = UserData.Instance;
        if (model.type == 3 && data.baseData.freeDayEntrance == 1)
        {
            freeSpr.enabled = true;
        }
    }
    /// <summary>
    /// Each map turns another -90 degrees: map 1 gets 0 and map 3 gets -180.
    /// </summary>
    void CulAbgule(int _mapid)
    {
        transform.localEulerAngles = new Vector3(0, 0, -90 * (_mapid - 1));
    }
    void OnDrag(Vector2 delta)
    {
        NGUITools.FindInParents<GameMap>(gameObject).OnRotateBall(delta.x);
    }
    void OnPress(bool press)
    {
        if (!press)
        {
            NGUITools.FindInParents<GameMap>(gameObject).OnPressBall();
        }
    }
    /// <summary>
    /// Checks run in this order. With no crayons the power store opens. A type 3 level opens the
    /// entrance panel even when it lies beyond lastid. Otherwise a level beyond lastid is locked,
    /// and only types 1 and 2 report it.
    /// </summary>
    void OnClick()
    {
        if (UserData.Instance.baseData.crayonNum <= 0)
        {
            GameAlert.Show("没有饼干，跑不动了！");
            PanelManager.S.Load(PanelID.POPUP_STORE_POWER, 20);
            return;
        }
        LevelModel model = LevelManager.S.dic[levelid];
        if (model.type == 3)
        {
            var obj = PanelManager.S.Load(PanelID.PANEL_LEVEL_ENTRANCE, 5);
            LevelEntranceUI lui = obj.GetComponent<LevelEntranceUI>();
            lui.Refresh(UserData.Instance.baseData.freeDayEntrance == 1, this.levelid);
        }
        else
        {
            if (levelid > lastid)
            {
                if (model.type == 1 || model.type == 2)
                    MessagePopup.PopupMessage(TextResManager.instance.Get("UI_LOCKED"), false, null, null);
            }
            else
            {
                // addition1 is "N" for no gate, or S followed by a star count. With fewer stars on
                // this map the level is blocked unless it was already unlocked with diamonds; for
                // a gate of 12 with 9 stars, the unlock offer names a shortfall of 3.
                string addition = model.addition1;
                if (addition != "N")
                {
                    string[] strs = addition.Split('_');
                    if (strs[0] == "S")
                    {
                        int value = int.Parse(strs[1]);
                        if (UserData.Instance.GetMapStarsCnt(levelid / 100) < value)
                        {
                            if (UserData.Instance.baseData.GetUnlimitedLevel(levelid))
                            {
                                GoLevel();
                            }
                            else
                            {
                                MessagePopup.PopupMessage("当前地图还差" + (value - UserData.Instance.GetMapStarsCnt(levelid / 100)) + "星才能解锁此关卡,消耗10钻一键解锁",
                                    true, () =>
                                    {
                                        // The parent GameMap records this level id at the same
                                        // time as the payment request.
                                        GlobalFunctions.PayDiamond(10, this.PayCall, levelid);
                                        GameMap parent = NGUITools.FindInParents<GameMap>(this.gameObject);
                                        parent.levelId = levelid;
                                    }, null, CertainType.ONCELOCK);
                            }
                            return;
                        }
                    }
                }
                GoLevel();
            }
        }
    }
    /// <summary>
    /// A para of 0 completes the diamond unlock: it logs the balance minus 10 and the 10 spent,
    /// records the level so later taps skip the gate, and enters it. A para of 2 reports a cancel,
    /// and other values do nothing.
    /// </summary>
    private void PayCall(int para, object o)
    {
        if (para == 0)
        {            
            PLog.Write(LogType.BUY, PLog.StarUnlock(UserData.Instance.baseData.sumDiamondNum - 10, 10, (int)o));
            UserData.Instance.baseData.AddUnlimitedLevel((int)o);
            GoLevel();
        }
        else if (para == 2)
        {
            GameAlert.Show("您取消了此次购买！");
        }
    }
    private void GoLevel()
    {
        var obj = PanelManager.S.Load(PanelID.PANEL_LEVEL_READY, 1);
        LevelReadyUI rui = obj.GetComponent<LevelReadyUI>();
        if (rui != null)
        {
            rui.Refresh(LevelManager.S.dic[levelid]);
        }
        GameApp.levelId = levelid;
        PanelManager.S.Remove(PanelID.PANEL_LEVEL_MAP);
        // The item gift panel is offered once while getItemGift is 0; the first-time flag is
        // cleared and saved before the panel loads.
        if(UserData.Instance.baseData.getItemGift==0&&UserData.Instance.exData1.isLevelStartFirst)
	        {
	            UserData.Instance.exData1.isLevelStartFirst = false;
	            UserData.Instance.RefreshBase();
	            PanelManager.S.Load(PanelID.PANEL_ITEMGIFT, 5, true);
	        }
    }
}
