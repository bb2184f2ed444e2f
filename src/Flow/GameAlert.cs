using UnityEngine;

/// <summary>
/// A short notice: a label that goes away after two seconds.
/// </summary>
public static class GameAlert
{
    public static void Show(string text)
    {
        Debug.Log("Alert: " + text);
        GameObject go = new GameObject("GameAlert");
        go.AddComponent<UILabel>().text = text;
        Object.Destroy(go, 2f);
    }
}
