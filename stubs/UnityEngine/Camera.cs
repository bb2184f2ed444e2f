// Stand-in for Unity's Camera: nothing is drawn.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 1f;

        // The first enabled camera tagged MainCamera, else the first enabled one.
        public static Camera main
        {
            get
            {
                Camera[] all = System.Array.FindAll(FindObjectsOfType<Camera>(), c => c.enabled);
                return System.Array.Find(all, c => c.CompareTag("MainCamera")) ?? (all.Length > 0 ? all[0] : null);
            }
        }
    }
}
