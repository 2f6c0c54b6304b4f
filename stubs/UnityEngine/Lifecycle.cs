// Stands in for the Unity engine: when script callbacks run as components are added, objects are
// activated or deactivated and behaviours enabled or disabled.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        // a per-frame callback bound to the script, or null when it has none
        internal static Action Bind(MonoBehaviour mb, string name)
        {
            MethodInfo m = Messages.FindMethod(mb.GetType(), name, 0);
            if (m == null)
            {
                return null;
            }
            if (m.ReturnType == typeof(void))
            {
                return (Action)Delegate.CreateDelegate(typeof(Action), mb, m);
            }
            return () => m.Invoke(mb, null);
        }

        internal static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Messages.FindMethod(mb.GetType(), name, 0);
            if (m == null)
            {
                return;
            }
            PlayerLoop.Guard(() =>
            {
                object result = m.Invoke(mb, null);
                // Any callback that returns an IEnumerator is started as a coroutine here. Unity
                // does this for Start but rejects Awake, OnEnable, OnDisable and OnDestroy as
                // coroutines.
                IEnumerator routine = result as IEnumerator;
                if (routine != null && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
                {
                    mb.StartCoroutine(routine);
                }
            });
        }

        internal static void OnComponentAdded(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null)
            {
                return;
            }
            PlayerLoop.Register(mb);
            if (c.gameObject.activeInHierarchy)
            {
                Wake(mb);
            }
        }

        // Awake once, then OnEnable if enabled
        private static void Wake(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Call(mb, "Awake");
            }
            if (mb.m_Enabled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
            {
                Call(mb, "OnEnable");
            }
        }

        internal static void OnEnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || mb.m_GameObject == null || !mb.m_GameObject.activeInHierarchy)
            {
                return;
            }
            if (mb.m_Enabled)
            {
                Wake(mb);
            }
            else if (mb.m_Awoken)
            {
                Call(mb, "OnDisable");
            }
        }

        // go's activeInHierarchy was 'was' before a change to it or its parents
        internal static void OnHierarchyActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (was == now)
            {
                return;
            }
            Visit(go, now);
        }

        private static void Visit(GameObject go, bool now)
        {
            if (!go.m_ActiveSelf || go.m_Destroyed)
            {
                return;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed || go.activeInHierarchy != now)
                {
                    continue;
                }
                if (now)
                {
                    Wake(mb);
                }
                else
                {
                    if (mb.m_Awoken && mb.m_Enabled)
                    {
                        Call(mb, "OnDisable");
                    }
                    mb.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                Visit(child.gameObject, now);
            }
        }

        // takes a component out of its object, with OnDisable/OnDestroy as the engine calls them
        internal static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed)
            {
                return;
            }
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (mb.m_Awoken && mb.m_Enabled && mb.gameObject.activeInHierarchy)
                {
                    Call(mb, "OnDisable");
                }
                mb.StopAllCoroutines();
                if (mb.m_Awoken)
                {
                    Call(mb, "OnDestroy");
                }
                PlayerLoop.Unregister(mb);
            }
            c.m_Destroyed = true;
            if (c.m_GameObject != null)
            {
                c.m_GameObject.m_Components.Remove(c);
            }
        }

        internal static void DestroyGameObject(GameObject go)
        {
            if (go.m_Destroyed)
            {
                return;
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                DestroyGameObject(child.gameObject);
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!(c is Transform))
                {
                    DestroyComponent(c);
                }
            }
            Transform t = go.transform;
            if (t.m_Parent != null)
            {
                t.m_Parent.m_Children.Remove(t);
            }
            else
            {
                SceneRoots.RemoveRoot(t);
            }
            go.m_Destroyed = true;
            t.m_Destroyed = true;
        }
    }
}
