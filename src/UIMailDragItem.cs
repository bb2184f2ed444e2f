/*
 * One row in the mail list, filled either from a friend or system Message or from a Notice. The
 * parent UIMailUI's current state decides what a click does: notices open a notice panel with
 * their url, while messages are reported to the parent, deleted on the server, and their attached
 * rewards are added to the player's save data.
 */
using UnityEngine;
using System;

public class UIMailDragItem : MonoBehaviour 
{
    [SerializeField]
    private UILabel titleLabel;
    [SerializeField]
    private UILabel descLabel;
    [SerializeField]
    private UILabel timeLabel;
    [SerializeField]
    private UISprite headSpr;
    [SerializeField]
    private UISprite iconSpr;
    [SerializeField]
    private UILabel amountLabel;
    [SerializeField]
    private UISprite amountSpr;

    /// <summary>
    /// Only the field matching the last Refresh call is set, so the row must be filled with the
    /// type that fits the parent's state.
    /// </summary>
    private Message message;
    private Notice notice;

    /// <summary>
    /// Looks up the parent UIMailUI on every read.
    /// </summary>
    private UIMailUI.State state
    {
        get
        {
            UIMailUI ui = NGUITools.FindInParents<UIMailUI>(gameObject);
            return ui.state;
        }
    }

	public void Refresh(Message msg)
	{
        message = msg;
        titleLabel.text = msg.username;
        descLabel.text = msg.message;

        amountLabel.enabled = true;
        amountSpr.enabled = true;
        amountLabel.text = msg.amount;
        // A time of 0 shows a same-day label; otherwise the value is shown followed by a days-ago
        // suffix.
        if (msg.time == 0)
        {
            timeLabel.text = "当天";
        }
        else
        {
            timeLabel.text = msg.time + "天前";
        }
	}

    public void Refresh(Notice not)
    {
        notice = not;
        titleLabel.text = not.title;
        descLabel.text = not.noticeName;

        amountSpr.enabled = false;
        amountLabel.enabled = false;
        if (not.time == 0)
        {
            timeLabel.text = "当天";
        }
        else
        {
            timeLabel.text = not.time + "天前";
        }
    }

	void OnClick()
	{
		UIMailUI ui = NGUITools.FindInParents<UIMailUI>(gameObject);
		// This null check must come before reading state, since that property uses the same parent
		// lookup and reads it without a check.
		if(ui == null)
		{
			Debug.LogError("not find UIMailUI");
			return;
		}

        if (state == UIMailUI.State.NOTICE)
        {
            GameObject p = PanelManager.S.Load(PanelID.PANEL_NOTICEUI, 18);
            NoticeUI np = p.GetComponent<NoticeUI>();
            np.Refresh(notice.url);
        }
        else if (state == UIMailUI.State.FRIEND)
        {
            ui.ClickFriend(message._id);
            // The message is deleted on the server before rewards are applied locally.
            GameServer.Instance.deleteOneMessage(message._id);
            GetRwd();
        }
        else if (state == UIMailUI.State.SYSTEM)
        {
            ui.ClickSys(message._id);
            GameServer.Instance.deleteOneMessage(message._id);
            GetRwd();
        }	
	}

    /// <summary>
    /// items and amount are both split on ';' and paired by index. Each item's part before '_'
    /// chooses coins "C", crayons "E" or diamonds "D"; anything else is an item whose id follows
    /// '_'. For example, items "C_0;X_5" with amount "100;2" adds 100 coins and 2 of item 5.
    /// </summary>
    void GetRwd()
    {
        try
        {
            UserData ud = UserData.Instance;
            string items = message.items;

            string[] itemSpl = items.Split(';');
            string[] amount = message.amount.Split(';');
            for (int i = 0; i < itemSpl.Length; ++i)
            {
                string[] spl = itemSpl[i].Split('_');

                int iCount = 0;
                // An amount that fails to parse counts as 0.
                Int32.TryParse(amount[i], out iCount);
                if (spl[0] == "C")
                {
                    ud.baseData.coinNum += iCount;
                    ud.RefreshBase();
                    GameAlert.Show("金币增加" + iCount);
                }
                else if (spl[0] == "E")
                {
                    ud.baseData.crayonNum += iCount;
                    ud.RefreshBase();
                    GameAlert.Show("获得饼干" + iCount);
                }
                else if (spl[0] == "D")
                {
                    ud.baseData.sumDiamondNum += iCount;
                    ud.RefreshBase();
                    GameAlert.Show("钻石增加" + iCount);
                }
                else
                {
                    int itemid = 0;
                    Int32.TryParse(spl[1], out itemid);                    
                    ud.AddItemCnt(itemid, iCount);
                    string itemName = "道具" + itemid;                    
                    // Falls back to a generic name built from the id when the item table has no
                    // entry for it.
                    if (ItemManager.S.dic.ContainsKey(itemid))
                    {
                        itemName = ItemManager.S.dic[itemid].name;
                    }
                    GameAlert.Show("获得" + itemName + " X" + iCount);
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError("error: " + e.Message);
        }
    }
}
