/*
 * Grants a one-time basic gift when the OK button is clicked, then closes the basic reward panel.
 */
using UnityEngine;

public class BaseRwdUI : MonoBehaviour
{
    [SerializeField]
    private GameObject okBtn;
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(okBtn.gameObject).onClick += (go) =>
        {
            GetRwd();
            PanelManager.S.Remove(PanelID.PANEL_BASIC_RWD);
        };
    }

    void GetRwd()
    {
        UserData userData = UserData.Instance;
        userData.baseData.crayonNum += 10;
        userData.baseData.sumDiamondNum += 100;
        userData.exData2.isGetBasicGift = true;
        userData.AddItemCnt(507, 10);
        // RefreshBase is called once, after all the base fields and the item count have changed.
        userData.RefreshBase();
    }
}
