/*
 * Shows a reward panel. ShowEntrance loads it at depth 20 and fills in the ticket icon and count,
 * and the OK button removes the panel.
 */
using UnityEngine;

/// <summary>
/// Shows what was just given; OK closes it.
/// </summary>
public class GetItemUI : MonoBehaviour
{
    [SerializeField]
    private UISprite iconSpr;
    [SerializeField]
    private UILabel countLabel;
    [SerializeField]
    private GameObject okBtn;

    void Start()
    {
        UIEventListener.Get(okBtn).onClick += (g) =>
        {
            PanelManager.S.Remove(PanelID.PANEL_GETITEM);
        };
    }

    public static void ShowEntrance(int n)
    {
        GetItemUI ui = PanelManager.S.Load(PanelID.PANEL_GETITEM, 20, true).GetComponent<GetItemUI>();
        ui.iconSpr.spriteName = "ticket";
        ui.countLabel.text = "入场券 x" + n;
    }
}
