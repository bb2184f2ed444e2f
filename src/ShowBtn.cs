/*
 * Start always calls Show with false, so the Android object is shown and the iOS object is hidden.
 */
using UnityEngine;

public class ShowBtn : MonoBehaviour
{
    [SerializeField]
    private GameObject androidObj;
    [SerializeField]
    private GameObject iosObj;
    // Use this for initialization
    void Start()
    {
        Show(false);
    }

    void Show(bool ios)
    {
        androidObj.SetActive(!ios);
        iosObj.SetActive(ios);
    }
}
