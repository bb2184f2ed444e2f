/*
 * Shows one shop item and buys it on tap. Refresh stores itemId and fills in the description,
 * price, currency icon and item icon, then RefreshNet reads how many the player already owns into
 * count. A coin-priced item (type 1) is paid here once the balance covers the cost; other items go
 * through GlobalFunctions.PayDiamond, whose callback OnPayCall runs PaySuccess when it reports 0.
 * PaySuccess logs the purchase with the balance from before paying, then either applies a random
 * lucky reward for item 512 or adds one to the owned count, so Refresh must run before the button
 * is used.
 */
using System.Collections;using UnityEngine;public class ItemSlot : MonoBehaviour {

    [SerializeField]
    private GameObject buyBtn;
    [SerializeField]
    private UILabel countLabel;
    [SerializeField]
    private UISprite countSpr;
    [SerializeField]
    private UILabel descLabel;
    [SerializeField]
    private UILabel moneyLabel;
    [SerializeField]
    private UISprite moneySpr;
    [SerializeField]
    private UISprite iconSpr;

    public int itemId;
    /// <summary>
    /// Owned count mirrored from playerItems. PaySuccess increments from this copy, so it has to
    /// match the stored count.
    /// </summary>
    private int count;

    private void Start()
    {
        UIEventListener.Get(buyBtn.gameObject).onClick += ((go) =>
            {
                // 判断money
                UserData userData = UserData.Instance;
                ItemModel itemModel = ItemManager.S.dic[itemId];
                int before = 0;
                if (itemModel.type == 1)
                {
                    if (userData.baseData.coinNum >= itemModel.cost)
                    {
                        // The balance from before the deduction goes to the purchase log.
                        before = userData.baseData.coinNum;
                        userData.baseData.coinNum -= itemModel.cost;
                        userData.RefreshBase();
                        PaySuccess(before);
                    }
                    else
                    {
                        // With too few coins, an alert shows and the coin store panel opens, and
                        // nothing is deducted.
                        GameAlert.Show("金币不足");
                        PanelManager.S.Load(PanelID.POPUP_STORE_COIN, 18);
                        return;
                    }
                }
                else
                {
                    before = userData.baseData.sumDiamondNum;

                    // PayDiamond does the diamond deduction. The pre-payment total is passed as
                    // the state object and comes back as o in OnPayCall.
                    GlobalFunctions.PayDiamond(itemModel.cost, OnPayCall, before);
                }
            });
    }

    void OnPayCall(int para, object o)
    {
        if (para == 0)
        {
            // Unboxes the int passed at the PayDiamond call.
            PaySuccess((int)o);
        }
    }

    void PaySuccess(int before)
    {
        GameAlert.Show("购买成功");
        UserData userData = UserData.Instance;
        if (TaskMgr.S.taskModel.type == TaskType.ENDLESS_BUYITEM)
        {
            userData.exData.AddTaskCnt();
        }

        ItemModel itemModel = ItemManager.S.dic[itemId];
        PLog.Write(LogType.OTHER, PLog.BuyItem(before, itemModel.cost, itemId, itemModel.type == 1));

        var items = userData.playerItems;
        UserData.Instance.baseData.AddActivePara(ActivePara.BUYITEM);
        // Item 512 is never added to the inventory. Instead it rolls a lucky reward and plays its
        // effect on the MainMenu (endless mode) or on the LevelReadyUI found among this slot's
        // parents.
        if (itemId == 512)
        {
            if (GameApp.gameMode == GameMode.EndlessMode)
            {
                MainMenu ready = NGUITools.FindInParents<MainMenu>(gameObject);
                if (ready != null)
                {
                    GlobalFunctions.AddRandLucky();

                    ready.HanderLuckyEff();
                    ready.PlayFlyLuck();
                    ready.CheckRepeatChr();
                }
            }
            else
            {
                LevelReadyUI ready = NGUITools.FindInParents<LevelReadyUI>(gameObject);
                if (ready != null)
                {
                    GlobalFunctions.AddRandLucky();

                    ready.HanderLuckyEff();
                    ready.PlayFlyLuck();
                }
                else
                {
                    Debug.LogError("not find ready");
                }
            }



        }
        else
        {
            if (items.ContainsKey(itemId))
            {
                // Pre-increment: an owned count of 2 becomes 3 in both count and the stored item.
                items[itemId].count = ++count;
            }
            else
            {
                count = 1;
                items.Add(itemId, new PlayerItem(itemId, 1));
            }
            userData.RefreshItem();

            countLabel.text = count.ToString();
            countSpr.enabled = true;
        }

    }

    /// <summary>
    /// Stores a random lucky reward id in the endless or level slot, depending on the game mode,
    /// and saves it.
    /// </summary>
    void HanderLucky()
    {
        LuckyrewardModel m = LuckyrewardManager.S.dic[GlobalFunctions.GetRandLuckyRwd()];
        if (m != null)
        {
            if (GameApp.gameMode == GameMode.EndlessMode)
            {
                UserData.Instance.baseData.luckyrwd_endless = m.id;
            }
            else
            {
                UserData.Instance.baseData.luckyrwd_level = m.id;
            }
            UserData.Instance.RefreshBase();
        }
        else
        {
            Debug.LogError("lucky model is null");
        }
    }

    public void Refresh(int itemid)
    {
        itemId = itemid;

        ItemModel itemModel = ItemManager.S.dic[itemid];

        if (itemModel != null)
        {
            descLabel.text = itemModel.desc;
            if (itemModel.type == 1)
            {
                moneySpr.spriteName = "coin";
            }
            else
            {
                moneySpr.spriteName = "dia";
            }
            moneyLabel.text = itemModel.cost.ToString();

            // The count is hidden first and shown again by RefreshNet only when the player owns
            // this item.
            countLabel.text = string.Empty;
            countSpr.enabled = false;

            iconSpr.spriteName = itemModel.icon;
            iconSpr.MakePixelPerfect();
        }

        RefreshNet(itemid);
    }

    public void RefreshNet(int itemid)
    {
        UserData userData = UserData.Instance;
        var items = userData.playerItems;

        if (items.ContainsKey(itemid))
        {
            count = items[itemid].count;

            countLabel.text = items[itemid].count.ToString();
            countSpr.enabled = true;
        }
    }
}
