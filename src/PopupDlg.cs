using UnityEngine;

/// <summary>
/// A popup's window, shown and hidden on request.
/// </summary>
public class PopupDlg : MonoBehaviour
{
    [SerializeField]
    private GameObject win;

    void Awake()
    {
        win.SetActive(false);
    }

    public void Show()
    {
        win.SetActive(true);
    }

    public void Hide()
    {
        win.SetActive(false);
    }

    public bool IsShown()
    {
        return win.activeSelf;
    }
}
