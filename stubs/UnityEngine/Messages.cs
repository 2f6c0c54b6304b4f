// Stands in for the Unity engine: SendMessage/BroadcastMessage, calling script methods by name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

        // an instance method of the type (or a base) with that name and number of parameters
        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            string key = type.AssemblyQualifiedName + ":" + name + ":" + parameterCount;
            MethodInfo found;
            if (s_Methods.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == parameterCount)
                    {
                        found = m;
                        break;
                    }
                }
            }
            s_Methods[key] = found;
            return found;
        }

        // calls methodName on every script of an active object
        internal static void Send(GameObject go, string methodName, object value, bool requireActive)
        {
            if (go == null || (requireActive && !go.activeInHierarchy))
            {
                return;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed)
                {
                    continue;
                }
                MethodInfo m = null;
                object[] args = null;
                MethodInfo none = FindMethod(mb.GetType(), methodName, 0);
                MethodInfo one = FindMethod(mb.GetType(), methodName, 1);
                Type pt = one != null ? one.GetParameters()[0].ParameterType : null;
                if (value == null && none != null)
                {
                    m = none;
                }
                else if (one != null && (value == null ? !pt.IsValueType : pt.IsInstanceOfType(value)))
                {
                    m = one;
                    args = new object[] { value };
                }
                else
                {
                    m = none;
                }
                // A script without the method is skipped, and nothing is logged when no script has
                // it. Unity's SendMessage logs an error in that case under its default
                // RequireReceiver option.
                if (m == null)
                {
                    continue;
                }
                PlayerLoop.Guard(() => m.Invoke(mb, args));
            }
        }
    }
}
