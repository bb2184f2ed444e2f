/*
 * Gives a stage object type's enum name in lower case, e.g. COIN1 becomes coin1.
 */
using UnityEngine;

public static class AnimationID
{
    public static string GetScoreObjAniName(StageObjectType type)
    {
        return type.ToString().ToLower();
    }
}
