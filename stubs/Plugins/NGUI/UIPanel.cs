// Stand-in for NGUI 2.x UIPanel: the panel's clipping rectangle (centre x, y, width, height).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    [SerializeField]
    private Vector4 mClipRange;

    public Vector4 clipRange
    {
        get
        {
            return mClipRange;
        }
        set
        {
            mClipRange = value;
        }
    }
}
