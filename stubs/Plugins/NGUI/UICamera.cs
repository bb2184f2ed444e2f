// Stand-in for NGUI 2.x UICamera: the UI camera and the touch events, which the player and tests
// deliver through SimulateClick, SimulatePress and SimulateDrag.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public static Camera currentCamera;

    void Awake()
    {
        currentCamera = GetComponent<Camera>();
    }

    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null)
        {
            go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
        }
    }

    public static void SimulateClick(GameObject go)
    {
        if (!Reach(go))
        {
            return;
        }
        Engine.InFrame(() =>
        {
            Notify(go, "OnPress", true);
            Notify(go, "OnPress", false);
            Notify(go, "OnClick", null);
        });
    }

    public static void SimulatePress(GameObject go, bool pressed)
    {
        if (Reach(go))
        {
            Engine.InFrame(() => Notify(go, "OnPress", pressed));
        }
    }

    public static void SimulateDrag(GameObject go, Vector2 delta)
    {
        if (Reach(go))
        {
            Engine.InFrame(() => Notify(go, "OnDrag", delta));
        }
    }

    // As NGUI's raycast: an inactive object or a disabled collider takes no touch.
    static bool Reach(GameObject go)
    {
        Collider col = go.collider;
        if (!go.activeInHierarchy || (col != null && !col.enabled))
        {
            Debug.Log("UICamera: " + go.name + " takes no touch");
            return false;
        }
        UICamera cam = NGUITools.FindInParents<UICamera>(go);
        if (cam == null)
        {
            cam = FindObjectOfType<UICamera>();
        }
        if (cam != null)
        {
            currentCamera = cam.GetComponent<Camera>();
        }
        return true;
    }
}
