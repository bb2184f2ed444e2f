/*
 * Pools stage objects. GetStageObj pops a free object or builds a new one with a sprite, an
 * animator, a trigger collider and a StageObject, then resets it to an active coin worth one
 * point. Recycle strips the behaviours a run added, drops the object from the magnet's targets,
 * deactivates it and parents it under the pool for reuse.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Stage objects are made once and reused: recycled ones wait inactive under the pool.
/// </summary>
public class GameObjPool : MonoBehaviour
{
    public static GameObjPool S;
    // Every object the pool made; the active ones are on the stage.
    public List<StageObject> objs = new List<StageObject>();
    List<GameObject> free = new List<GameObject>();

    void Awake()
    {
        S = this;
    }

    public GameObject GetStageObj()
    {
        GameObject go = null;
        // Destroyed objects come back from the free list as null and are skipped until a live one
        // is found.
        while (go == null && free.Count > 0)
        {
            go = free[free.Count - 1];
            free.RemoveAt(free.Count - 1);
        }
        if (go == null)
        {
            go = new GameObject("obj");
            go.AddComponent<Renderer>();
            go.AddComponent<tk2dSprite>();
            tk2dSpriteAnimator ani = go.AddComponent<tk2dSpriteAnimator>();
            foreach (string n in new string[] { "coin_5", "coin_15" })
            {
                tk2dSpriteAnimationClip clip = new tk2dSpriteAnimationClip();
                clip.name = n;
                clip.wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop;
                ani.clips.Add(clip);
            }
            go.AddComponent<BoxCollider>().isTrigger = true;
            objs.Add(go.AddComponent<StageObject>());
        }
        // New and reused objects are both reset here, so a caller always gets a top-level, active,
        // untagged COIN1 object with its renderer and collider on.
        go.transform.parent = null;
        go.SetActive(true);
        go.tag = Tags.NONE;
        go.renderer.enabled = true;
        go.collider.enabled = true;
        StageObject so = go.GetComponent<StageObject>();
        so.objType = StageObjectType.COIN1;
        so.group_id = 0;
        so.point = 1;
        return go;
    }

    public void DestroyStageObj(StageObject so)
    {
        Recycle(so.gameObject);
    }

    public void DestroyTrapObj(GameObject go)
    {
        Recycle(go);
    }

    void Recycle(GameObject go)
    {
        // An inactive object is already pooled, so recycling it again does not add it to the free
        // list a second time.
        if (!go.activeSelf)
        {
            return;
        }
        // Drops what the run added to the object in its last use.
        foreach (MonoBehaviour m in go.GetComponents<MonoBehaviour>())
        {
            if (m is BlinkSprite || m is MoveUp || m is TrapCoinAI || m is UITweener)
            {
                Destroy(m);
            }
        }
        GlobalObjects.GameMain.playFSM.centerG.RemoveTarget(go);
        go.GetComponent<tk2dSpriteAnimator>().Stop();
        go.SetActive(false);
        go.transform.parent = transform;
        free.Add(go);
    }
}
