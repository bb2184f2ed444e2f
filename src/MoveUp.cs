using UnityEngine;

/// <summary>
/// Moves the object up movePerFrame units a frame until it has gone distacne units.
/// </summary>
public class MoveUp : MonoBehaviour
{
    public float distacne = 100f;
    public int movePerFrame = 5;
    public bool start;
    float moved;

    void Update()
    {
        if (!start || moved >= distacne)
        {
            return;
        }
        transform.Translate(0f, movePerFrame, 0f);
        moved += movePerFrame;
    }
}
