// Stand-in for Unity's AndroidJavaObject: no Java here, calls print what would have been called.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("[Android] " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject(className + "." + fieldName);
        }

        public void Dispose()
        {
        }
    }
}
