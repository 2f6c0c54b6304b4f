// Stands in for the Unity engine: scene objects, their components and active state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum PrimitiveType
    {
        Sphere = 0,
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        // a loaded asset (prefab): outside the scene, never updated
        internal bool m_IsAsset;
        // stands for art that is missing: children and components are made on demand
        internal bool m_Placeholder;
        // a blank child that a placeholder made on demand (a screen dump leaves it out when empty)
        internal bool m_Blank;
        // kept when another scene loads
        internal bool m_DontDestroyOnLoad;
        // the root of a view: its objects by name, which saved fields of its scripts hold (see Views)
        internal Dictionary<string, GameObject> m_ViewObjects;
        // names of children that a view says the prefab does not hold: a placeholder makes none of them
        internal List<string> m_Absent;
        private Transform m_Transform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            m_IsAsset = asset;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (!asset)
            {
                SceneRoots.AddRoot(m_Transform);
            }
        }

        // a blank object standing for missing art
        internal static GameObject CreatePlaceholder(string name, bool asset)
        {
            GameObject go = new GameObject(name, asset);
            go.m_Placeholder = true;
            return go;
        }

        // a child that a view says the prefab does not hold ("*": none but those the view names)
        internal bool IsAbsent(string childName)
        {
            return m_Absent != null && (m_Absent.Contains(childName) || m_Absent.Contains("*"));
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get { return !m_Destroyed && !isAsset && activeChain; }
        }

        // every object up to the root is active (prefab assets included)
        internal bool activeChain
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                {
                    if (!t.m_GameObject.m_ActiveSelf)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        // part of a loaded asset rather than of the scene
        internal bool isAsset
        {
            get { return m_Transform.root.m_GameObject.m_IsAsset; }
        }

        public bool active
        {
            get { return activeInHierarchy; }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            Lifecycle.OnHierarchyActiveChanged(this, was);
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform))
            {
                return m_Transform;
            }
            if (!typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent asking for invalid type " + componentType.FullName);
                return null;
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            if (m_Placeholder)
            {
                Placeholders.FillFields(c);
            }
            Lifecycle.OnComponentAdded(c);
            return c;
        }

        // joins a component made outside AddComponent (the clone of Instantiate)
        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
        }

        public T GetComponent<T>()
        {
            // a script of the hot-update layer is no component: the runtime's adapters find it
            if (!typeof(Component).IsAssignableFrom(typeof(T)))
            {
                return (T)Views.FindScript(this, typeof(T).Name);
            }
            return (T)(object)GetComponent(typeof(T));
        }

        internal Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            if (m_Placeholder && !m_Destroyed)
            {
                return Placeholders.MakeComponent(this, type);
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> result = new List<T>();
            Collect(typeof(T), false, result, false);
            // a placeholder holds as many of a kind as its callers index, as a saved prefab would
            while (m_Placeholder && !m_Destroyed && result.Count < Placeholders.ComponentCount)
            {
                Component c = Placeholders.MakeComponent(this, typeof(T));
                if (c == null || result.Contains((T)(object)c))
                {
                    break;
                }
                result.Add((T)(object)c);
            }
            return result.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return (T)(object)GetComponentInChildren(typeof(T), false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        internal Component GetComponentInChildren(Type type, bool includeInactive)
        {
            List<Component> found = new List<Component>();
            Collect(type, true, found, includeInactive);
            if (found.Count > 0)
            {
                return found[0];
            }
            if (m_Placeholder && (includeInactive || activeChain))
            {
                return Placeholders.MakeComponent(this, type);
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> result = new List<T>();
            Collect(typeof(T), true, result, includeInactive);
            return result.ToArray();
        }

        // this object's components of a type (and its children's, depth first)
        private void Collect<T>(Type type, bool children, List<T> result, bool includeInactive)
        {
            if (!includeInactive && children && !activeChain)
            {
                return;
            }
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                {
                    result.Add((T)(object)c);
                }
            }
            if (!children)
            {
                return;
            }
            foreach (Transform child in m_Transform.m_Children)
            {
                child.m_GameObject.Collect(type, true, result, includeInactive);
            }
        }

        // ---- finding ----

        public static GameObject Find(string name)
        {
            Transform t = SceneRoots.FindByPath(name);
            return t != null ? t.m_GameObject : null;
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject go = new GameObject(type.ToString());
            go.AddComponent<MeshRenderer>();
            return go;
        }
    }
}
