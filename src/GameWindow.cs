using UnityEngine;

/// <summary>
/// Base of the menu windows.
/// </summary>
public class GameWindow : MonoBehaviour
{
    protected virtual void Start()
    {
    }
}
