using UnityEngine;

/// <summary>
/// One tab of a tab row; selecting it clears its sibling tabs.
/// </summary>
public class UITab : MonoBehaviour
{
    [SerializeField]
    private UISprite spr;

    public void Set(bool on)
    {
        spr.spriteName = on ? "tab_on" : "tab_off";
        if (!on)
        {
            return;
        }
        foreach (UITab tab in transform.parent.GetComponentsInChildren<UITab>())
        {
            if (tab != this)
            {
                tab.Set(false);
            }
        }
    }

    void OnClick()
    {
        Set(true);
    }
}
