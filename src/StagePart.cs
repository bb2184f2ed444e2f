using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One laid-out part of the stage. item_groups counts each group's items still to take;
/// item_bonus_groups is the score the group pays once all are taken.
/// </summary>
public class StagePart : MonoBehaviour
{
    public Dictionary<int, int> item_groups = new Dictionary<int, int>();
    public Dictionary<int, int> item_bonus_groups = new Dictionary<int, int>();
}
