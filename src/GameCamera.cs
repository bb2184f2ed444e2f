using UnityEngine;

/// <summary>
/// The fixed camera over the 1136x640 design space; objects left of left are recycled.
/// </summary>
public class GameCamera : MonoBehaviour
{
    public static GameCamera S;
    public float left = -60f;
    public float right = 1136f;

    void Awake()
    {
        S = this;
    }
}
