using UnityEngine;

/// <summary>
/// On/off image of a settings toggle; a click flips it.
/// </summary>
public class ToggleUIImage : MonoBehaviour
{
    [SerializeField]
    private UISprite onSpr;
    [SerializeField]
    private UISprite offSpr;
    bool isOn = true;

    void Awake()
    {
        SetToggle(isOn);
    }

    public void SetToggle(bool on)
    {
        isOn = on;
        onSpr.enabled = on;
        offSpr.enabled = !on;
    }

    void OnClick()
    {
        SetToggle(!isOn);
    }
}
