// Stand-in for Unity's SerializeField attribute: a private field the prefab sets.
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class SerializeField : System.Attribute
    {
    }
}
