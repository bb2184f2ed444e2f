// Stand-in for Unity's HideInInspector attribute: a field the prefab leaves alone.
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class HideInInspector : System.Attribute
    {
    }
}
