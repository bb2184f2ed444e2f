/*
 * Shows a one-off message through the shared popup panel. PopupMessage loads the panel at dialog
 * depth plus 20 and stores the text, callbacks, type and cancel flag on its component. Awake wires
 * both buttons once. Each click removes the panel before it runs any callbacks.
 */
using UnityEngine;

/// <summary>
/// The Panel_Popup panel: a text with OK and, if asked, cancel. ONCELOCK takes only the first OK.
/// Without a cancel button, OK also runs the cancel callback (the popup's close).
/// </summary>
public class MessagePopup : MonoBehaviour
{
    public delegate void OnPopupOk();
    public delegate void OnPopupCancel();

    public UILabel label;
    public GameObject okBtn;
    public GameObject cancelBtn;
    OnPopupOk ok;
    OnPopupCancel cancel;
    CertainType type;
    bool hasCancel;
    bool locked;

    public static void PopupMessage(string text, bool hasCancel, OnPopupOk ok, OnPopupCancel cancel,
        CertainType type = CertainType.NORMAL)
    {
        Debug.Log("Popup: " + text);
        GameObject go = PanelManager.S.Load(PanelID.PANEL_POPUP, (int)UIDepth.DEPTH_DIALOG + 20);
        MessagePopup p = go.GetComponent<MessagePopup>();
        p.label.text = text;
        p.cancelBtn.SetActive(hasCancel);
        p.ok = ok;
        p.cancel = cancel;
        p.type = type;
        p.hasCancel = hasCancel;
        // Each call clears locked, so a ONCELOCK state left by an earlier popup on this component
        // does not block the new OK.
        p.locked = false;
    }

    void Awake()
    {
        UIEventListener.Get(okBtn).onClick += (g) =>
        {
            if (locked)
            {
                return;
            }
            // Set before the callbacks run, so a second OK click made during ok() returns early; a
            // NORMAL popup leaves it false.
            locked = type == CertainType.ONCELOCK;
            PanelManager.S.Remove(PanelID.PANEL_POPUP);
            if (ok != null)
            {
                ok();
            }
            // With no cancel button, OK is the only way to close, so cancel runs after ok.
            if (!hasCancel && cancel != null)
            {
                cancel();
            }
        };
        UIEventListener.Get(cancelBtn).onClick += (g) =>
        {
            PanelManager.S.Remove(PanelID.PANEL_POPUP);
            if (cancel != null)
            {
                cancel();
            }
        };
    }
}
