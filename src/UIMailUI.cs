/*
 * Drives the mail panel, which has three tabs. Friend and system messages are held in
 * MainMenuCommon's lists, and notices are kept in allNoticeArray. Refresh selects the friend tab
 * and fetches messages, then OnMessage stores them through MainMenuCommon and redraws the tab that
 * state names. The notice tab fetches its own list. Each redraw destroys the old rows and clones
 * drag_temp into grid, one row per entry. Claiming all credits each message's rewards through
 * GetRwd, empties the list locally and then asks the server to delete those messages. Closing
 * fetches messages again for the main menu.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

public class UIMailUI : MonoBehaviour
{
    [SerializeField]
    private GameObject closeObj;
    [SerializeField]
    private GameObject logoutBtn;
    [SerializeField]
    private GameObject allBtn;


    [SerializeField]
    private GameObject grid;
    [SerializeField]
    private GameObject grid_null;
    [SerializeField]
    private UIMailDragItem drag_temp;
    /// <summary>
    /// Indexed 0 to 2 in the order friend, system, notice, so it needs at least three entries.
    /// </summary>
    [SerializeField]
    private UITab[] tabs;
    [SerializeField]
    private GameObject friendCntObj;
    [SerializeField]
    private GameObject sysCntObj;

    public List<Notice> allNoticeArray = new List<Notice>();
    private List<GameObject> grids = new List<GameObject>();

    /// <summary>
    /// FRIEND and SYSTEM are cast to int and passed to deleteAllMessage to name the category to
    /// delete.
    /// </summary>
    public enum State
    {
        FRIEND = 1,
        SYSTEM = 2,
        NOTICE = 3
    }
    [HideInInspector]
    public State state = State.FRIEND;

    void Start()
    {
        UIEventListener.Get(tabs[0].gameObject).onClick += (go) =>
        {
            state = State.FRIEND;
            RefreshFriend();
        };
        UIEventListener.Get(tabs[1].gameObject).onClick += (go) =>
        {
            state = State.SYSTEM;
            RefreshSys();
        };
        UIEventListener.Get(tabs[2].gameObject).onClick += (go) =>
        {
            state = State.NOTICE;
            // The notice rows appear only when the reply arrives, and only if the user is still on
            // this tab.
            GameServer.Instance.GetNotice(1, OnNotice);
        };
        UIEventListener.Get(closeObj).onClick += (go) =>
        {
            PanelManager.S.Remove(PanelID.PANEL_MAIL);
            // Closing requests messages again and hands the reply to MainMenuCommon.OnMessage
            // rather than to this panel.
            GameServer.Instance.GetMessage(MainMenuCommon.S.OnMessage);
        };
        // The logout button does exactly what the close button does.
        UIEventListener.Get(logoutBtn).onClick += (go) =>
        {
            PanelManager.S.Remove(PanelID.PANEL_MAIL);
            GameServer.Instance.GetMessage(MainMenuCommon.S.OnMessage);
        };
        UIEventListener.Get(allBtn).onClick += (go) =>
        {
            DeletaAll();
        };
	}

    public void Refresh()
    {
        state = State.FRIEND;
        // Selects the friend tab visually to match the state set above; the rows are drawn once
        // OnMessage runs.
        tabs[0].Set(true);
        GameServer.Instance.GetMessage(OnMessage);
    }

    void RefreshCnts()
    {
        // Each badge shows its list's count when the list is non-empty and is hidden otherwise.
        if (MainMenuCommon.S.friendMessagerArray.Count > 0)
        {
            friendCntObj.gameObject.SetActive(true);
            friendCntObj.GetComponentInChildren<UILabel>().text = MainMenuCommon.S.friendMessagerArray.Count.ToString();
        }
        else
        {
            friendCntObj.gameObject.SetActive(false);
        }

        if (MainMenuCommon.S.sysMessageArray.Count > 0)
        {
            sysCntObj.SetActive(true);
            sysCntObj.GetComponentInChildren<UILabel>().text = MainMenuCommon.S.sysMessageArray.Count.ToString();
        }
        else
        {
            sysCntObj.SetActive(false);
        }
    }

    public void DeletaAll()
    {
        // Does nothing on the notice tab. Rewards are credited on the client before the server
        // call, and the list is cleared and redrawn at once; OnDetAll only updates the badges when
        // the reply comes.
        if (state == State.FRIEND)
        {
            foreach (Message item in MainMenuCommon.S.friendMessagerArray)
            {
                GetRwd(item);
            }
            MainMenuCommon.S.friendMessagerArray.Clear();
            RefreshFriend();
            GameServer.Instance.deleteAllMessage((int) state, OnDetAll);
        }else if (state == State.SYSTEM)
        {
            foreach (Message item in MainMenuCommon.S.sysMessageArray)
            {
                GetRwd(item);
            }
            MainMenuCommon.S.sysMessageArray.Clear();
            RefreshSys();
            GameServer.Instance.deleteAllMessage((int)state, OnDetAll);
        }
    }

    void OnDetAll(WWW www)
    {
        GameAlert.Show("全部收取");
        RefreshCnts();
    }

    /// <summary>
    /// items and amount are both split on ';' and matched by position, and each item entry is a
    /// type code and an id joined by '_'. C adds coins, E adds crayonNum, D adds diamonds, and any
    /// other code adds the id as an item. For example, items "C_0;X_12" with amount "100;2" gives
    /// 100 coins and two of item 12.
    /// </summary>
    void GetRwd(Message message)
    {
        try
        {
            UserData userData = UserData.Instance;
            string items = message.items;
            string[] itemarr = items.Split(';');
            string[] countarr = message.amount.Split(';');
            for (int i = 0; i < itemarr.Length; i++)
            {
                string[] itemId = itemarr[i].Split('_');
                int cnt = 0;
                // A non-numeric count parses to 0, so that entry adds nothing.
                int.TryParse(countarr[i], out cnt);
                if (itemId[0]== "C")//金币
                {
                    userData.baseData.coinNum += cnt;
                    userData.RefreshBase();
                    GameAlert.Show("金币增加" + cnt);
                }else if (itemId[0]== "E")//彩纸
                {
                    userData.baseData.crayonNum += cnt;
                    userData.RefreshBase();
                    GameAlert.Show("获得饼干" + cnt);
                }else if (itemId[0]== "D")//钻石
                {
                    userData.baseData.sumDiamondNum += cnt;
                    userData.RefreshBase();
                    GameAlert.Show("钻石增加" + cnt);
                }
                else
                {
                    int itemidKey = 0;
                    // The id after '_' picks the item; a non-numeric id becomes 0.
                    int.TryParse(itemId[1], out itemidKey);
                    userData.AddItemCnt(itemidKey, cnt) ;
                    string name = "道具" + itemidKey;
                    // Falls back to a generated name when the item table has no entry for the id.
                    if (ItemManager.S.dic.ContainsKey(itemidKey))
                        name = ItemManager.S.dic[itemidKey].name;
                    GameAlert.Show("获得" + name + " X" + cnt);
                }            
            }
            
        }
        catch (Exception e)
        {
            Debug.LogError("error: "+e.Message);
        }        
    }

    void OnMessage(WWW www)
    {
        if(www.error == null)
        {
            Dictionary<string, object> dict = Json.Deserialize(www.text) as Dictionary<string, object>;
            
            // A reply without data still refreshes the badges from the existing lists.
            if (dict.ContainsKey("data"))
            { 
                MainMenuCommon.S.ReadMessageData(dict["data"] as List<object>);
                if (state == State.FRIEND)
                {
                    RefreshFriend();
                }
                else if (state == State.SYSTEM)
                {
                    RefreshSys();
                }else
                {
                    // On the notice tab, message data only clears the rows; notice rows come from
                    // OnNotice instead.
                    ClearAllItems();
                }
            }
            RefreshCnts();
        }
    }
    void OnNotice(WWW www)
    {
        if (www.error == null)
        {
            Dictionary<string, object> dict = Json.Deserialize(www.text) as Dictionary<string, object>;

            // Expects data to be a list of dictionaries in the format that ReadNoticeData casts
            // to.
            ReadNoticeData(dict["data"] as List<object>);
            if(state == State.NOTICE)
            {
                RefreshNotice();
            }
        }
        
    }
    public void ReadNoticeData(List<object> notice_list)
    {
        // Clearing first makes each fetch replace the list; notices that readNoticeItemData
        // rejects are dropped.
        allNoticeArray.Clear();
        foreach (Dictionary<string, object> item in notice_list)
        {
            Notice notice = new Notice();
            if (notice.readNoticeItemData(item))
            {
                allNoticeArray.Add(notice);
            }
        }
    }


    public void ClickFriend(string id)
    {
        foreach (Message item in MainMenuCommon.S.friendMessagerArray)
        {
            if (item._id == id)
            {
                // Removing inside foreach only works because the loop breaks straight away;
                // without the break, the next step of the enumerator would throw because the list
                // changed.
                MainMenuCommon.S.friendMessagerArray.Remove(item);
                break;
            }
        }
        // All rows are rebuilt from the list after a single removal, and the friend badge is
        // updated to the new count.
        RefreshFriend();
        RefreshCnts();
    }

    public void ClickSys(string id)
    {
        foreach (Message item in MainMenuCommon.S.sysMessageArray)
        {
            if (item._id == id)
            {
                MainMenuCommon.S.sysMessageArray.Remove(item);
                break;
            }
        }
        RefreshSys();
        RefreshCnts();
    }

    public void ClickNotice(string id)
    {
        foreach (Notice item in allNoticeArray)
        {
            if (item._id == id)
            {
                allNoticeArray.Remove(item);
                break;
            }
        }
        // Notices have no badge, so only the rows are rebuilt.
        RefreshNotice();
    }



    void RefreshFriend()
    {
        ClearAllItems();
        // Position and clipping are reset so each redraw starts scrolled to the top with a 750 by
        // 250 clip area centered on the panel.
        grid.transform.localPosition = new Vector3(0, 0, -2);
        grid.GetComponent<UIPanel>().clipRange = new Vector4(0, 0, 750, 250);
        // Swaps to grid_null when the list is empty.
        ShowGrid(MainMenuCommon.S.friendMessagerArray.Count <= 0);
        if (MainMenuCommon.S.friendMessagerArray.Count > 0)
        {
            for (int i = 0; i < MainMenuCommon.S.friendMessagerArray.Count; i++)
            {
                GameObject go = NGUITools.AddChild(grid, drag_temp.gameObject);
                // Rows are 90 units apart from y 70 down: 70, -20, -110 and so on.
                go.transform.localPosition = new Vector3(0, 70 - 90 * i, 0);
                UIMailDragItem item = go.GetComponent<UIMailDragItem>();
                item.Refresh(MainMenuCommon.S.friendMessagerArray[i]);
                grids.Add(go);
            }
        }
    }

    void RefreshSys()
    {
        ClearAllItems();
        grid.transform.localPosition = new Vector3(0, 0, -2);
        grid.GetComponent<UIPanel>().clipRange = new Vector4(0, 0, 750, 250);
        ShowGrid(MainMenuCommon.S.sysMessageArray.Count <= 0);
        if (MainMenuCommon.S.sysMessageArray.Count > 0)
        {
            for (int i = 0; i < MainMenuCommon.S.sysMessageArray.Count; i++)
            {
                GameObject go = NGUITools.AddChild(grid, drag_temp.gameObject);
                go.transform.localPosition = new Vector3(0, 70 - 90 * i, 0);
                UIMailDragItem item = go.GetComponent<UIMailDragItem>();
                item.Refresh(MainMenuCommon.S.sysMessageArray[i]);
                grids.Add(go);
            }
        }
    }

    void RefreshNotice()
    {
        ClearAllItems();
        grid.transform.localPosition = new Vector3(0, 0, -2);
        grid.GetComponent<UIPanel>().clipRange = new Vector4(0, 0, 750, 250);
        ShowGrid(allNoticeArray.Count <= 0);
        if (allNoticeArray.Count > 0)
        {
            for (int i = 0; i < allNoticeArray.Count; i++)
            {
                GameObject go = NGUITools.AddChild(grid, drag_temp.gameObject);
                go.transform.localPosition = new Vector3(0, 70 - 90 * i, 0);
                UIMailDragItem item = go.GetComponent<UIMailDragItem>();
                item.Refresh(allNoticeArray[i]);
                grids.Add(go);
            }
        }
    }

    void ShowGrid(bool isNull)
    {
        grid.SetActive(!isNull);
        grid_null.SetActive(isNull);
    }

    void RefreshActivity()
    {
        ClearAllItems();
    }

    void ClearAllItems()
    {
        // Every cloned row is tracked in grids, so this destroys all of them; Unity's Destroy
        // takes effect after the current frame's update, so old and new rows exist together until
        // then.
        foreach (GameObject item in grids)
        {
            Destroy(item);
        }
        grids.Clear();
		// The position is reset here too, so ClearAllItems on its own also returns the grid to the
		// top.
		grid.transform.localPosition = new Vector3(0, 0, -2);
    }
}
