/*
 * Spawns empty, named game objects that each count down their own life in Update and destroy
 * themselves at zero. The static helpers differ only in name, position, parent and life. An effect
 * made with a parent follows that transform and is destroyed along with it, which is also how
 * HideTwinkleEffect finds the twinkle by name.
 */
using UnityEngine;

/// <summary>
/// A blank effect object that removes itself after its life; the static methods make them.
/// </summary>
public class Effect : MonoBehaviour
{
    public float life = 0.5f;

    void Update()
    {
        // Uses scaled delta time, so while the game is paused (timeScale 0) effects stay alive.
        life -= Time.deltaTime;
        if (life <= 0f)
        {
            Destroy(gameObject);
        }
    }

    static Effect Make(string name, Vector3 pos, Transform parent, float life)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.position = pos;
        Effect e = go.AddComponent<Effect>();
        e.life = life;
        return e;
    }

    public static void PlayEffect_Destroy(GameObject go)
    {
        Make("eff_destroy", go.transform.position, null, 0.5f);
    }

    public static void PlayEffect_Destroy2(GameObject go)
    {
        Make("eff_destroy2", go.transform.position, null, 0.5f);
    }

    public static void PlayEffect_FeverLight(GameObject go)
    {
        Make("eff_feverlight", go.transform.position, go.transform, 1f);
    }

    public static void PlayEffect_Heart(GameObject go)
    {
        Make("eff_heart", go.transform.position, go.transform, 1f);
    }

    public static void PlayParticle_GetItem(Vector3 pos)
    {
        Make("eff_getitem", pos, null, 0.3f);
    }

    public static void PlayParticle_GetItem2(Vector3 pos)
    {
        Make("eff_getitem2", pos, null, 0.3f);
    }

    public static void PlaySound(string name)
    {
        SoundManager.S.PlaySnd(name, false, 1f, 1f);
    }

    public static void ShowTornadoEffect(Transform t)
    {
        Make("eff_tornado", t.position, t, 1f);
    }

    public static void ShowTornadoReturnEffect(Transform t)
    {
        Make("eff_tornado_return", t.position, t, 1f);
    }

    // The twinkle stays until HideTwinkleEffect.
    public static void ShowTwinkleEffect(Transform t)
    {
        // float.MaxValue never counts down to zero in practice, so only HideTwinkleEffect or
        // destroying the parent removes the twinkle.
        Make("eff_twinkle", t.position, t, float.MaxValue);
    }

    public static void HideTwinkleEffect(Transform t)
    {
        // Find looks only at direct children and returns the first match, so with two twinkles on
        // one transform each call removes one of them.
        Transform e = t.Find("eff_twinkle");
        if (e != null)
        {
            Destroy(e.gameObject);
        }
    }
}
