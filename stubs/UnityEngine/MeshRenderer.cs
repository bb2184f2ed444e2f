// Stand-in for Unity's MeshRenderer (sprites carry one).
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
