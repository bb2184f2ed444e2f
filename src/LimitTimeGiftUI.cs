using UnityEngine;

/// <summary>
/// A gift pack sold through billing: the character gift (Panel_CharGift), the item gift
/// (Panel_ItemGift) and the limited-time gift (Panel_timegift, type TIME1).
/// </summary>
public class LimitTimeGiftUI : MonoBehaviour
{
    public enum LimitTimeType
    {
        CHR,
        ITEM,
        TIME1
    }

    // Billing id, price, diamonds and name of each type's pack.
    public static readonly int[] PAY_IDS = { 2163, 2164, 2162 };
    static readonly int[] PRICES = { 6, 6, 30 };
    static readonly int[] DIAMONDS = { 60, 0, 100 };
    static readonly string[] NAMES = { "角色礼包", "道具礼包", "限时礼包" };

    public LimitTimeType limitTimeType;
    [SerializeField]
    private GameObject closeBtn;
    [SerializeField]
    private GameObject buyBtn;
    [SerializeField]
    private UILabel descLabel;

    void Start()
    {
        RefreshLimitTimeUI();
        UIEventListener.Get(closeBtn).onClick += (g) =>
        {
            PanelManager.S.Remove(name);
        };
        UIEventListener.Get(buyBtn).onClick += (g) =>
        {
            int t = (int)limitTimeType;
            GlobalFunctions.DKPay(PRICES[t], PAY_IDS[t], NAMES[t], DIAMONDS[t]);
            PanelManager.S.Remove(name);
        };
    }

    public void RefreshLimitTimeUI()
    {
        descLabel.text = NAMES[(int)limitTimeType];
    }
}
