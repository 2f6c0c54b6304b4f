// Stands in for the Unity engine's saved art: the art is missing, so a prefab, texture or clip loads
// as a blank placeholder whose children and components are made on demand, and whose scripts get
// their object fields filled with blank children (and renderers a blank material), as a saved prefab's would be.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Placeholders
    {
        // elements given to each object array/list field of a script on a placeholder (callers index up to 97)
        internal const int ListCount = 100;
        // components of one kind that GetComponents gives on a placeholder (callers index up to 3)
        internal const int ComponentCount = 4;
        // fills nested inside one fill (a script whose fields hold scripts of its own kind stops here)
        private const int MaxFillDepth = 2;
        // how deep the fill now running is: a script the game asks for starts at 0
        [ThreadStatic]
        private static int s_FillDepth;

        // the name of an asset from its path: the last part, without extension
        internal static string AssetName(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return "Missing";
            }
            string n = path.Replace('\\', '/');
            int slash = n.LastIndexOf('/');
            if (slash >= 0)
            {
                n = n.Substring(slash + 1);
            }
            int dot = n.LastIndexOf('.');
            if (dot > 0)
            {
                n = n.Substring(0, dot);
            }
            return n;
        }

        // a loaded asset of the asked type standing for missing art
        internal static Object MakeAsset(string path, Type type)
        {
            string n = AssetName(path);
            if (type == null || type == typeof(Object) || type == typeof(GameObject))
            {
                return MakePrefab(n, 0);
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                return MakeComponent(MakePrefab(n, 0), type);
            }
            if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract)
            {
                Object o = (Object)Activator.CreateInstance(type, true);
                o.name = n;
                return o;
            }
            return null;
        }

        // a prefab (depth: held by another's view): a blank placeholder holding what its view says
        internal static GameObject MakePrefab(string name, int depth)
        {
            GameObject go = GameObject.CreatePlaceholder(name, true);
            Views.Apply(go, name, depth);
            return go;
        }

        internal static Transform MakeChild(Transform parent, string name)
        {
            GameObject go = GameObject.CreatePlaceholder(name, false);
            go.m_Blank = true;
            GameObject p = parent.gameObject;
            go.layer = p.layer;
            go.transform.SetParent(parent, false);
            return go.transform;
        }

        // GetComponent on a placeholder: a fresh component of a type that can be made
        internal static Component MakeComponent(GameObject go, Type type)
        {
            if (type == typeof(Transform))
            {
                return go.transform;
            }
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsGenericTypeDefinition
                || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour)
                || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
            {
                return null;
            }
            return go.AddComponent(type);
        }

        // the fields a saved prefab would hold for a script: public or [SerializeField], not static/readonly/[NonSerialized]
        internal static IEnumerable<FieldInfo> SerializedFields(Type type, Type stopAt)
        {
            for (Type t = type; t != null && t != stopAt && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerialized(f))
                    {
                        yield return f;
                    }
                }
            }
        }

        // a field the engine saves
        internal static bool IsSerialized(FieldInfo f)
        {
            return !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
        }

        internal static void FillFields(Component c)
        {
            GameObject go = c.gameObject;
            Renderer r = c as Renderer;
            if (r != null)
            {
                // a saved renderer holds its material
                r.material = (Material)MakeAsset(go.name, typeof(Material));
                return;
            }
            Camera cam = c as Camera;
            if (cam != null)
            {
                // a saved camera of a scene or prefab (a model preview's) renders into its texture
                cam.targetTexture = (RenderTexture)MakeAsset(go.name, typeof(RenderTexture));
                return;
            }
            if (s_FillDepth >= MaxFillDepth || !(c is MonoBehaviour))
            {
                return;
            }
            s_FillDepth++;
            try
            {
                FillFieldsOf(c, go);
            }
            finally
            {
                s_FillDepth--;
            }
        }

        private static void FillFieldsOf(Component c, GameObject go)
        {
            foreach (FieldInfo f in SerializedFields(c.GetType(), typeof(MonoBehaviour)))
            {
                Type ft = f.FieldType;
                object current = f.GetValue(c);
                if (ft.IsArray && ft.GetArrayRank() == 1)
                {
                    Array a = current as Array;
                    if (a == null || a.Length == 0)
                    {
                        f.SetValue(c, MakeArray(go, f.Name, ft.GetElementType()));
                    }
                }
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                {
                    IList list = current as IList;
                    if (list == null)
                    {
                        list = (IList)Activator.CreateInstance(ft);
                        f.SetValue(c, list);
                    }
                    if (list.Count == 0)
                    {
                        foreach (object o in MakeArray(go, f.Name, ft.GetGenericArguments()[0]))
                        {
                            list.Add(o);
                        }
                    }
                }
                else if (current == null)
                {
                    f.SetValue(c, MakeValue(go, f.Name, ft));
                }
            }
        }

        // the object a saved field named so holds: the object of that name that the owner's view
        // holds, else its child of that name (a blank one made now), none where the view says so
        private static Transform SavedObject(GameObject owner, string name)
        {
            GameObject held;
            if (owner.m_ViewObjects != null && owner.m_ViewObjects.TryGetValue(name, out held) && held != null)
            {
                return held.transform;
            }
            return owner.transform.Find(name);
        }

        // ListCount elements for a list of what a prefab's lists hold (objects, assets, curves),
        // each as a field of the element type would be filled; an empty array of anything else
        private static Array MakeArray(GameObject go, string fieldName, Type element)
        {
            bool engineValue = typeof(Object).IsAssignableFrom(element) || element == typeof(AnimationCurve);
            Array a = Array.CreateInstance(element, engineValue ? ListCount : 0);
            for (int i = 0; i < a.Length; i++)
            {
                a.SetValue(MakeValue(go, fieldName + "_" + i, element), i);
            }
            return a;
        }

        // a saved field's value: a blank child for an object or script, a blank asset for other
        // engine objects, "" for a string, a fresh instance of a [Serializable] class
        private static object MakeValue(GameObject owner, string name, Type type)
        {
            if (type == typeof(string))
            {
                return "";
            }
            if (type.IsValueType)
            {
                return Activator.CreateInstance(type);
            }
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                Transform child = SavedObject(owner, name);
                if (child == null)
                {
                    return null;
                }
                if (type == typeof(GameObject))
                {
                    return child.gameObject;
                }
                return child.gameObject.GetComponent(type);
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                return MakeAsset(name, type);
            }
            if (type.IsSerializable && !type.IsAbstract && !typeof(Delegate).IsAssignableFrom(type)
                && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                return Activator.CreateInstance(type, true);
            }
            return null;
        }
    }
}
