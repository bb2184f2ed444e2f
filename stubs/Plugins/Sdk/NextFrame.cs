// Stand-in helper (no original): runs the server and SDK stand-ins' answers on the next frame, as
// their network replies would come.
using System;
using System.Collections;
using UnityEngine;

public class NextFrame : MonoBehaviour
{
    static NextFrame runner;

    public static void Call(Action call)
    {
        if (runner == null)
        {
            GameObject go = new GameObject("NextFrame");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<NextFrame>();
        }
        runner.StartCoroutine(Run(call));
    }

    static IEnumerator Run(Action call)
    {
        yield return null;
        call();
    }
}
