// Stand-in for Unity's MonoBehaviour: scripts with messages, coroutines and Invoke.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onState;

        public static void print(object message) { Debug.Log(message); }

        // Runs to the first yield at once; an inactive object starts none.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine(this, routine);
            if (gameObject.inScene && gameObject.activeInHierarchy)
            {
                Engine.coroutines.Add(co);
                co.Advance();
            }
            else Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
            return co;
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            Coroutine co = StartCoroutine((IEnumerator)Engine.Invoke(this, methodName, value));
            co.method = methodName;
            return co;
        }

        public void StopCoroutine(IEnumerator routine) { Stop(co => co.stack.Count > 0 && co.stack[0] == routine); }

        public void StopCoroutine(Coroutine routine) { Stop(co => co == routine); }

        public void StopCoroutine(string methodName) { Stop(co => co.method == methodName); }

        public void StopAllCoroutines() { Stop(co => true); }

        void Stop(System.Predicate<Coroutine> which)
        {
            foreach (Coroutine co in Engine.coroutines)
            {
                if (co.owner == this && which(co)) co.done = true;
            }
        }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, at = Time.time + time, rate = repeatRate });
        }

        public bool IsInvoking() { return IsInvoking(null); }

        public bool IsInvoking(string methodName) { return Engine.timers.Exists(t => t.owner == this && (methodName == null || t.method == methodName)); }

        public void CancelInvoke() { CancelInvoke(null); }

        public void CancelInvoke(string methodName) { Engine.timers.RemoveAll(t => t.owner == this && (methodName == null || t.method == methodName)); }
    }
}
