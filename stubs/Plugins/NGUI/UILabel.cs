// Stand-in for NGUI 2.x UILabel: a widget holding its text.
using UnityEngine;

public class UILabel : UIWidget
{
    [SerializeField]
    private string mText = "";

    public string text
    {
        get
        {
            return mText;
        }
        set
        {
            mText = value;
        }
    }
}
