using UnityEngine;

/// <summary>
/// Stand-in for the shuttle of the space boss part, which is not rebuilt here: Init does nothing.
/// </summary>
public class Shuttle
{
    public static readonly Shuttle S = new Shuttle();

    public void Init()
    {
    }
}
