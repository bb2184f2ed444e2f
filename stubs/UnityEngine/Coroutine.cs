// Stand-in for Unity's Coroutine: a running IEnumerator with the ones nested in it.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal List<IEnumerator> stack = new List<IEnumerator>();
        internal bool done, endOfFrame;
        internal float until;
        internal int frame;
        internal object wait;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Add(routine);
        }

        internal bool Ready(bool atEndOfFrame)
        {
            if (done || endOfFrame != atEndOfFrame || wait is Coroutine && !((Coroutine)wait).done
                || wait is WWW && !((WWW)wait).isDone)
            {
                return false;
            }
            return Time.frameCount > frame && Time.time >= until;
        }

        // Runs the routine up to its next yield (a yielded IEnumerator runs nested).
        internal void Advance()
        {
            while (!done)
            {
                IEnumerator top = stack[stack.Count - 1];
                bool more = false;
                try
                {
                    more = owner && owner.gameObject.activeInHierarchy && top != null && top.MoveNext();
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                    stack.Clear();
                }
                if (!more)
                {
                    if (stack.Count > 0)
                    {
                        stack.RemoveAt(stack.Count - 1);
                    }
                    done = stack.Count == 0;
                    continue;
                }
                wait = top.Current;
                if (wait is IEnumerator)
                {
                    stack.Add((IEnumerator)wait);
                    continue;
                }
                until = wait is WaitForSeconds ? Time.time + ((WaitForSeconds)wait).seconds : 0f;
                endOfFrame = wait is WaitForEndOfFrame;
                frame = endOfFrame ? -1 : Time.frameCount;
                return;
            }
        }
    }
}
