// Stand-in for NGUI 2.x UISprite: a widget showing the atlas sprite named spriteName (the name only).
using UnityEngine;

public class UISprite : UIWidget
{
    [SerializeField]
    private string mSpriteName = "";

    public string spriteName
    {
        get
        {
            return mSpriteName;
        }
        set
        {
            mSpriteName = value;
        }
    }
}
