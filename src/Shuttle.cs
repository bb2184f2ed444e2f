using UnityEngine;

/// <summary>
/// The shuttle that carries the player through the boss part.
/// </summary>
public class Shuttle
{
    public static readonly Shuttle S = new Shuttle();

    public void Init()
    {
    }
}
