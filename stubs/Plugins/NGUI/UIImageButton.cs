// Stand-in for NGUI 2.x UIImageButton: a button; it takes touches while its collider is enabled.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
}
