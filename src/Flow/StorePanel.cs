using UnityEngine;

/// <summary>
/// A blank store panel; while open it is the panel the title bar's back button closes.
/// </summary>
public class StorePanel : MonoBehaviour
{
    void OnEnable()
    {
        PanelManager.S.currLevel = name.Replace("(Clone)", "");
    }
}
