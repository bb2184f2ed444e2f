// Stand-in for Unity's RequireComponent attribute: AddComponent adds these first.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal Type[] types;

        public RequireComponent(Type t)
        {
            types = new Type[] { t };
        }
    }
}
