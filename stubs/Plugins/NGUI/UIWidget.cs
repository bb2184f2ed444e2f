// Stand-in for NGUI 2.x UIWidget: colour and pixel snapping of a widget; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    [SerializeField]
    protected Color mColor = Color.white;

    public Color color
    {
        get
        {
            return mColor;
        }
        set
        {
            mColor = value;
        }
    }

    public float alpha
    {
        get
        {
            return mColor.a;
        }
        set
        {
            mColor.a = value;
        }
    }

    public virtual void MakePixelPerfect()
    {
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
    }
}
