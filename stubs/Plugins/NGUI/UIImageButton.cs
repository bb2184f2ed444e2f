// Stand-in for NGUI 2.x UIImageButton: a button that takes touches while its collider is enabled.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
    public bool isEnabled
    {
        get
        {
            Collider col = collider;
            return col != null && col.enabled;
        }
        set
        {
            Collider col = collider;
            if (col != null)
            {
                col.enabled = value;
            }
        }
    }
}
