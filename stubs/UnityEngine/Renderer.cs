// Stand-in for Unity's Renderer: only whether it is shown (nothing is drawn).
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
    }
}
