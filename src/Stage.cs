using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The stage scrolls left under the player. The layout is Config/stage&lt;levelId&gt;.txt, else
/// stage&lt;map&gt;.txt (stage0 endless, stagetutor the tutorial run). "part LENGTH" starts a part;
/// "TYPE x y [group [count dx]]" lays count objects dx apart; "hole x width" cuts the ground;
/// "group id bonus" is what a group pays once all its items are taken. A level plays the first
/// part, levelId % 100 / 2 + 2 middle parts in turn and the last; endless repeats the middle ones.
/// </summary>
public class Stage : MonoBehaviour
{
    public const float GROUND_Y = 100f;
    public static float limit_min_x;
    public float speed = 360f;
    public int stage_space_cnt;
    public Dictionary<StageObjectType, bool> bonus_letter_status = new Dictionary<StageObjectType, bool>();

    List<List<string[]>> parts = new List<List<string[]>>();
    List<StagePart> live = new List<StagePart>();
    // Holes as (from, to) in stage coordinates.
    List<Vector2> holes = new List<Vector2>();
    List<Transform> loose = new List<Transform>();
    int part_no, mid_cnt;
    float next_x;
    bool endless;

    void Awake()
    {
        GlobalObjects.GameStage = this;
    }

    public void Build()
    {
        limit_min_x = GameCamera.S.left;
        endless = GameApp.gameMode == GameMode.EndlessMode;
        bool tutor = GlobalObjects.GameMain.tutor_run;
        mid_cnt = tutor ? 1 : GameApp.levelId % 100 / 2 + 2;
        string layout = GameApp.levelId.ToString();
        if (tutor)
        {
            layout = "tutor";
        }
        else if (endless)
        {
            layout = "0";
        }
        TextAsset ta = Load(layout);
        if (ta == null)
        {
            ta = Load((GameApp.levelId / 100).ToString());
        }
        foreach (string line in ta.text.Split('\n'))
        {
            string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#"))
            {
                continue;
            }
            if (w[0] == "part")
            {
                parts.Add(new List<string[]>());
            }
            parts[parts.Count - 1].Add(w);
            StageObjectType t;
            if (Enum.TryParse(w[0], out t) && GamePlay.isLetterItem(t))
            {
                bonus_letter_status[t] = false;
            }
        }
    }

    static TextAsset Load(string name)
    {
        return Resources.Load("Config/stage" + name, typeof(TextAsset)) as TextAsset;
    }

    static float ToFloat(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    // The layout part played k-th, -1 when the level has no more.
    int PartIndex(int k)
    {
        int n = parts.Count;
        if (n == 0 || (k > 0 && n == 1))
        {
            return k == 0 && n > 0 ? 0 : -1;
        }
        if (k == 0)
        {
            return 0;
        }
        if (endless)
        {
            return 1 + (k - 1) % (n - 1);
        }
        int cnt = n > 2 ? mid_cnt : 0;
        if (k <= cnt)
        {
            return 1 + (k - 1) % (n - 2);
        }
        return k == cnt + 1 ? n - 1 : -1;
    }

    void FixedUpdate()
    {
        bool warp = GlobalObjects.GameMain.playFSM.state == PlayCharacterFSM.PlayState.WarpToSpace;
        if (warp)
        {
            stage_space_cnt++;
        }
        if (GamePlay.scroll)
        {
            Vector3 dx = new Vector3(speed * Time.fixedDeltaTime * (warp ? 3f : 1f), 0f, 0f);
            transform.position -= dx;
            // Sprayed bonus coins sit in groups outside the stage and scroll with it; a kill's coin
            // (TrapCoinAI) keeps its place on the screen until it reaches its spot.
            foreach (StageObject so in Active())
            {
                Transform p = so.transform.parent;
                if (so.GetComponent<TrapCoinAI>() != null && !so.collider.enabled)
                {
                    so.transform.position += dx;
                }
                else if (p != null && p.parent == null && p.GetComponent<StagePart>() == null && !loose.Contains(p))
                {
                    loose.Add(p);
                }
            }
            loose.RemoveAll(t => t == null);
            foreach (Transform t in loose)
            {
                t.position -= dx;
                if (t.childCount == 0)
                {
                    Destroy(t.gameObject);
                }
            }
        }
        while (PartIndex(part_no) >= 0 && next_x + transform.position.x < GameCamera.S.right + 300f)
        {
            SpawnPart(parts[PartIndex(part_no)], next_x);
            part_no++;
        }
        if (live.Count > 1 && live[1].transform.position.x < GameCamera.S.left - 200f)
        {
            Destroy(live[0].gameObject);
            live.RemoveAt(0);
        }
    }

    void SpawnPart(List<string[]> lines, float at)
    {
        StagePart p = NewPart(at);
        next_x = at + ToFloat(lines[0][1]);
        for (int i = 1; i < lines.Count; i++)
        {
            string[] w = lines[i];
            if (w[0] == "hole")
            {
                AddHole(at + ToFloat(w[1]), ToFloat(w[2]));
            }
            else if (w[0] == "group")
            {
                p.item_groups[int.Parse(w[1])] = 0;
                p.item_bonus_groups[int.Parse(w[1])] = int.Parse(w[2]);
            }
            else
            {
                StageObjectType type = (StageObjectType)Enum.Parse(typeof(StageObjectType), w[0]);
                int group = w.Length > 3 ? int.Parse(w[3]) : 0;
                int cnt = w.Length > 4 ? int.Parse(w[4]) : 1;
                float dx = w.Length > 5 ? ToFloat(w[5]) : 0f;
                for (int k = 0; k < cnt; k++)
                {
                    Place(type, ToFloat(w[1]) + k * dx, ToFloat(w[2]), group, p);
                }
            }
        }
    }

    // A new empty part at stage x.
    StagePart NewPart(float at)
    {
        GameObject go = new GameObject("part");
        go.transform.parent = transform;
        go.transform.localPosition = new Vector3(at, 0f, 0f);
        StagePart p = go.AddComponent<StagePart>();
        live.Add(p);
        return p;
    }

    // Lays one object at (x, y) in the part.
    StageObject Place(StageObjectType type, float x, float y, int group, StagePart part)
    {
        GameObject go;
        if (type == StageObjectType.TUTORIAL_POINT)
        {
            go = new GameObject("TutorialPoint");
            go.AddComponent<TutorialPoint>();
        }
        else
        {
            go = GameObjPool.S.GetStageObj();
            go.name = type.ToString();
        }
        go.transform.parent = part.transform;
        go.transform.localPosition = new Vector3(x, y, 0f);
        StageObject so = go.GetComponent<StageObject>();
        if (so == null)
        {
            return null;
        }
        if (GamePlay.isDestroyableItem(type))
        {
            go.tag = Tags.ITEM;
        }
        ((BoxCollider)go.collider).size = Size(type);
        so.objType = type;
        so.group_id = group;
        if (group > 0)
        {
            part.item_groups[group]++;
        }
        return so;
    }

    static Vector3 Size(StageObjectType t)
    {
        if (t == StageObjectType.FLAG || t == StageObjectType.TERMINAL)
        {
            return new Vector3(60f, 2000f, 1f);
        }
        if (GamePlay.isEnemy(t) || GamePlay.isSkillItem(t) || (int)t >= 600)
        {
            return new Vector3(60f, 60f, 1f);
        }
        return new Vector3(40f, 40f, 1f);
    }

    // A hole from stage x.
    void AddHole(float x, float width)
    {
        holes.Add(new Vector2(x, x + width));
    }

    public bool IsHole(float x)
    {
        x -= transform.position.x;
        foreach (Vector2 h in holes)
        {
            if (x >= h.x && x <= h.y)
            {
                return true;
            }
        }
        return false;
    }

    // The stage objects in play.
    public List<StageObject> Active()
    {
        return GameObjPool.S.objs.FindAll(so => so != null && so.gameObject.activeInHierarchy);
    }

    // The hammer fills every hole laid so far.
    public void FillStageHoles()
    {
        holes.Clear();
    }

    public GameObject FindTraps(Vector3 pos, float radius)
    {
        foreach (StageObject so in Active())
        {
            Vector3 d = so.transform.position - pos;
            d.z = 0f;
            if ((GamePlay.isTrap(so.objType) || GamePlay.isEnemy(so.objType)) && d.magnitude <= radius)
            {
                return so.gameObject;
            }
        }
        return null;
    }

    // Every object in the range ahead of the player (the screen by default) becomes a coin.
    public void ChangeObjsToCoin(float range = 1136f)
    {
        float x0 = GlobalObjects.GameMain.playFSM.transform.position.x;
        foreach (StageObject so in Active())
        {
            float x = so.transform.position.x;
            if (x >= x0 && x <= x0 + range && so.objType != StageObjectType.NONE && !GamePlay.isCoinItem(so.objType))
            {
                so.ChangeCoin();
            }
        }
    }

    // Every trap and enemy on the screen is destroyed.
    public void DestroyAllTraps(bool by_attack)
    {
        foreach (StageObject so in Active())
        {
            if ((GamePlay.isTrap(so.objType) || GamePlay.isEnemy(so.objType))
                && so.transform.position.x <= GameCamera.S.right)
            {
                so.DestroySelf(by_attack);
            }
        }
    }

    // keep: the items already flying in keep flying.
    public void DeactiveMagneticField(bool keep)
    {
        if (!keep)
        {
            GlobalObjects.GameMain.playFSM.centerG.Clear();
        }
    }
}
