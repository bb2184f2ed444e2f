// Stand-in for 2D Toolkit's tk2dSprite: a sprite's colour; nothing is drawn.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    [SerializeField]
    Color _color = Color.white;

    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }
}
