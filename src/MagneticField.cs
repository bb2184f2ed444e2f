using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's magnet (PlayCharacterFSM.centerG): while stage_buff.buff_mag coins and score items
/// near the player are added as targets; targets fly to the player until he takes them. A magnet
/// item lasts MAG_TIME seconds; a skill ends its own.
/// </summary>
public class MagneticField : MonoBehaviour
{
    public const float MAG_TIME = 8f;
    public float radius = 450f;
    public float speed = 900f;
    List<GameObject> targets = new List<GameObject>();
    float on_time = -1f;

    // Sprayed bonus coins (bonus) and fast ones fly like the others here.
    public void AddTarget(GameObject go, bool bonus, bool fast)
    {
        if (!targets.Contains(go))
        {
            targets.Add(go);
        }
    }

    public void RemoveTarget(GameObject go)
    {
        targets.Remove(go);
    }

    public void Clear()
    {
        targets.Clear();
    }

    void Update()
    {
        PlayCharacterFSM fsm = GlobalObjects.GameMain.playFSM;
        Vector3 c = transform.position + new Vector3(0f, 60f, 0f);
        if (!GamePlay.stage_buff.buff_mag)
        {
            on_time = -1f;
        }
        else if (on_time < 0f)
        {
            on_time = Time.time;
        }
        else if (!fsm.chrInfo.play_action && Time.time - on_time >= MAG_TIME)
        {
            GamePlay.stage_buff.buff_mag = false;
            GlobalObjects.GameStage.DeactiveMagneticField(false);
        }
        else
        {
            foreach (StageObject so in GlobalObjects.GameStage.Active())
            {
                Vector3 d = so.transform.position - c;
                bool item = GamePlay.isCoinItem(so.objType) || GamePlay.isScoreItem(so.objType);
                if (item && !GamePlay.CheckNotDestroy(so.objType) && d.magnitude <= radius)
                {
                    AddTarget(so.gameObject, false, false);
                }
            }
        }
        targets.RemoveAll(t => t == null || !t.activeInHierarchy);
        foreach (GameObject t in targets)
        {
            Vector3 d = c - t.transform.position;
            float step = speed * Time.deltaTime;
            t.transform.position = d.magnitude <= step ? c : t.transform.position + d.normalized * step;
        }
    }
}
