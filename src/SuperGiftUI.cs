/*
 * Runs a gift purchase panel with close and buy buttons. Close removes the panel and then invokes
 * the optional cancelSupergift callback. Buy starts a payment through GlobalFunctions.DKPay with
 * IosPay as its result callback, and on success IosPay forwards to the NativeCallBack success
 * handler.
 */
using UnityEngine;

public class SuperGiftUI : MonoBehaviour {

    [SerializeField]
    private GameObject closeBtn;
    [SerializeField]
    private GameObject buyBtn;

    public delegate void CancelSupergift();
    /// <summary>
    /// Optional listener set by the opener; invoked only when the panel is closed with the close
    /// button, not after buying.
    /// </summary>
    public CancelSupergift cancelSupergift;  

	void Start () {

        UIEventListener.Get(closeBtn).onClick += delegate(GameObject go)
		{
			PanelManager.S.Remove(PanelID.PANEL_SUPERGIFT);
            if (cancelSupergift != null)
            {
                cancelSupergift();
            }
		};
        UIEventListener.Get(buyBtn).onClick += delegate(GameObject go)
        {
            Debug.LogError("buy btn click");
			GlobalFunctions.DKPay(30, 2161, "超值钻石大礼包", (int)(180), IosPay);
            
            // The panel is removed right after the payment call returns, without waiting for
            // IosPay.
            PanelManager.S.Remove(PanelID.PANEL_SUPERGIFT);

        };
	}

    void IosPay(bool success)
    {
        if(success)
        {
            // The "180" passed here matches the figure given to DKPay in the buy handler; a failed
            // payment does nothing.
            UserData.Instance.GetComponent<NativeCallBack>().DKOnPaySupergiftSuccess(PayWay.IOS, "180", string.Empty, string.Empty);
        }
    }
}
