// Stand-in for 2D Toolkit's tk2dSpriteAnimationClip: a named clip of frameCount frames at fps; a
// Once clip ends after its last frame, a Loop clip runs on.
public class tk2dSpriteAnimationClip
{
    public enum WrapMode
    {
        Loop,
        Once,
    }

    public string name;
    public float fps = 15f;
    public int frameCount = 8;
    public WrapMode wrapMode = WrapMode.Once;
}
