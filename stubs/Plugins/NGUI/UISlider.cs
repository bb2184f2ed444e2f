// Stand-in for NGUI 2.x UISlider: the slider's value, 0 to 1.
using UnityEngine;

public class UISlider : MonoBehaviour
{
    [SerializeField]
    private float rawValue = 1f;

    public float sliderValue
    {
        get
        {
            return rawValue;
        }
        set
        {
            rawValue = Mathf.Clamp01(value);
        }
    }
}
