// Stands in for the Unity engine: the one loaded scene, kept as its list of root objects. A loaded
// scene is a placeholder, as a prefab is: a root object that the code looks up by name and that is
// not there is a blank placeholder made then (the scene's SceneLogic, the model-preview roots ...).
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class SceneRoots
    {
        private static readonly List<Transform> s_Roots = new List<Transform>();
        // the active scene is a loaded scene (the first one is the host's)
        internal static bool s_Placeholder;

        internal static void AddRoot(Transform t)
        {
            if (!s_Roots.Contains(t))
            {
                s_Roots.Add(t);
            }
        }

        internal static void RemoveRoot(Transform t)
        {
            s_Roots.Remove(t);
        }

        internal static Transform[] Roots()
        {
            return s_Roots.ToArray();
        }

        // every active object, depth first, roots in order
        internal static List<GameObject> AllActiveObjects()
        {
            List<GameObject> result = new List<GameObject>();
            foreach (Transform root in s_Roots.ToArray())
            {
                Collect(root, result);
            }
            return result;
        }

        private static void Collect(Transform t, List<GameObject> result)
        {
            GameObject go = t.gameObject;
            if (go.m_Destroyed || !go.m_ActiveSelf)
            {
                return;
            }
            result.Add(go);
            foreach (Transform c in t.m_Children.ToArray())
            {
                Collect(c, result);
            }
        }

        // the hierarchy path of an object from its root, '/'-separated
        internal static string PathOf(Transform t)
        {
            string path = t.name;
            for (Transform p = t.m_Parent; p != null; p = p.m_Parent)
            {
                path = p.name + "/" + path;
            }
            return path;
        }

        // GameObject.Find: a name, or a '/'-separated path (from a root first, else from any object)
        internal static Transform FindByPath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            bool rootOnly = path[0] == '/';
            string[] parts = path.Trim('/').Split('/');
            foreach (Transform root in s_Roots.ToArray())
            {
                Transform t = Descend(root, parts);
                if (t != null)
                {
                    return t;
                }
            }
            if (!rootOnly)
            {
                foreach (GameObject go in AllActiveObjects())
                {
                    Transform t = Descend(go.transform, parts);
                    if (t != null)
                    {
                        return t;
                    }
                }
            }
            if (s_Placeholder && parts.Length == 1)
            {
                GameObject root = GameObject.CreatePlaceholder(parts[0], false);
                root.m_Blank = true;
                return root.transform;
            }
            return null;
        }

        // the active object at parts[0]/parts[1]/..., starting with t itself as parts[0]; a part
        // "name#N" below the first takes only the N-th active child of that name (of a list's items)
        private static Transform Descend(Transform t, string[] parts)
        {
            if (t.name != parts[0] || !t.gameObject.activeInHierarchy)
            {
                return null;
            }
            if (parts.Length == 1)
            {
                return t;
            }
            string[] rest = new string[parts.Length - 1];
            System.Array.Copy(parts, 1, rest, 0, rest.Length);
            int hash = rest[0].LastIndexOf('#');
            int nth = 0;
            bool indexed = hash > 0 && int.TryParse(rest[0].Substring(hash + 1), out nth) && nth > 0;
            if (indexed)
            {
                rest[0] = rest[0].Substring(0, hash);
            }
            foreach (Transform c in t.m_Children.ToArray())
            {
                if (indexed && (c.name != rest[0] || !c.gameObject.activeInHierarchy || --nth > 0))
                {
                    continue;
                }
                Transform found = Descend(c, rest);
                if (found != null || indexed)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
