using UnityEngine;

/// <summary>
/// Stand-in for the shuttle of the space boss part, which is not rebuilt here: Init does nothing.
/// </summary>
public class Shuttle : MonoBehaviour
{
    public static Shuttle S;

    void Awake()
    {
        S = this;
    }

    public void Init()
    {
    }
}
