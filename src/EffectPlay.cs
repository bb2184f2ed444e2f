using UnityEngine;

/// <summary>
/// A UI effect holder (blank art).
/// </summary>
public class EffectPlay : MonoBehaviour
{
}
