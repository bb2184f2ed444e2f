/*
 * Sets one sign-in day cell: cells whose index is below the day enable lq and black, the cell
 * equal to the day enables gou, and act picks the background.
 */
using UnityEngine;

public class SignItem : MonoBehaviour
{
    [SerializeField]
    private UISprite spr;
    [SerializeField]
    private UILabel lq;
    [SerializeField]
    private UISprite gou;
    [SerializeField]
    private UISprite black;
    [SerializeField]
    private int index = 1;

    public void Set(int day, bool act)
    {
        spr.spriteName = act ? "iconBg" : "iconBg2";
        lq.enabled = index < day;
        black.enabled = index < day;
        gou.enabled = index == day;
    }
}
