// Stand-in for 2D Toolkit's tk2dSprite: a sprite; nothing is drawn.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
}
