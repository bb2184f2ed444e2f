// Stand-in for Unity's AssetBundle: a downloaded bundle with nothing in it.
namespace UnityEngine
{
    public class AssetBundle : Object
    {
    }
}
