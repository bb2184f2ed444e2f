// Stand-in for Unity's MonoBehaviour: scripts with messages, coroutines and Invoke.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onState;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        // Runs to the first yield at once; an inactive object starts none.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine(this, routine);
            if (gameObject.inScene && gameObject.activeInHierarchy)
            {
                Engine.coroutines.Add(co);
                co.Advance();
            }
            else
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
            }
            return co;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in Engine.coroutines)
            {
                if (co.owner == this)
                {
                    co.done = true;
                }
            }
        }

        public void Invoke(string methodName, float time)
        {
            Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, at = Time.time + time });
        }

        public bool IsInvoking(string methodName)
        {
            return Engine.timers.Exists(t => t.owner == this && t.method == methodName);
        }

        public void CancelInvoke()
        {
            CancelInvoke(null);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.timers.RemoveAll(t => t.owner == this && (methodName == null || t.method == methodName));
        }
    }
}
