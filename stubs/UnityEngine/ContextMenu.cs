// Stand-in for Unity's ContextMenu attribute (an editor menu entry).
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Method)]
    public sealed class ContextMenu : System.Attribute
    {
        public ContextMenu(string name)
        {
        }
    }
}
