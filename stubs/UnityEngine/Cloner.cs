// Stands in for the Unity engine: Instantiate, a deep copy of an object's hierarchy and components
// whose references inside the copied hierarchy point at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        private const int MaxDepth = 8;

        internal static Object Clone(Object original, Transform parent, SpawnPose? pose, Type asked)
        {
            if (original == null)
            {
                // a missing asset: a blank placeholder
                Object blank = Placeholders.MakeAsset("Missing", asked);
                // A null original yields a copy of the placeholder that Placeholders.MakeAsset
                // makes, and the call throws only when no placeholder is made. Unity's Instantiate
                // always throws ArgumentException for a null original.
                if (blank == null)
                {
                    throw new ArgumentException("The Object you want to instantiate is null.");
                }
                original = blank;
            }
            GameObject srcGo = original as GameObject;
            Component srcComp = original as Component;
            if (srcGo == null && srcComp == null)
            {
                Object copy = (Object)CopyPlain(original, new Dictionary<Object, Object>(), 0, true);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            if (srcGo == null)
            {
                srcGo = srcComp.gameObject;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(srcGo, map);
            root.name = srcGo.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
            {
                Component from = pair.Key as Component;
                if (from != null && !(from is Transform))
                {
                    CopyFields(from, (Component)pair.Value, map);
                }
                GameObject view = pair.Key as GameObject;
                if (view != null && view.m_ViewObjects != null)
                {
                    ((GameObject)pair.Value).m_ViewObjects = CopyViewObjects(view.m_ViewObjects, map);
                }
            }
            Place(root, parent, pose);
            return srcComp != null ? map[srcComp] : root;
        }

        // a view root's objects by name, pointing at their copies (prefabs it holds stay as they are)
        private static Dictionary<string, GameObject> CopyViewObjects(Dictionary<string, GameObject> objects, Dictionary<Object, Object> map)
        {
            Dictionary<string, GameObject> copy = new Dictionary<string, GameObject>();
            foreach (KeyValuePair<string, GameObject> pair in objects)
            {
                copy[pair.Key] = (GameObject)CopyValue(pair.Value, map, 0);
            }
            return copy;
        }

        // the objects and their components, made while the copy is outside the scene
        private static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject dst = new GameObject(src.name, true);
            dst.m_ActiveSelf = src.m_ActiveSelf;
            dst.m_Placeholder = src.m_Placeholder;
            dst.m_Blank = src.m_Blank;
            dst.m_Absent = src.m_Absent;
            dst.layer = src.layer;
            dst.tag = src.tag;
            Transform st = src.transform;
            Transform dt = dst.transform;
            dt.localPosition = st.localPosition;
            dt.localRotation = st.localRotation;
            dt.localScale = st.localScale;
            map[src] = dst;
            map[st] = dt;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                {
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                Behaviour b = c as Behaviour;
                if (b != null)
                {
                    ((Behaviour)copy).m_Enabled = b.m_Enabled;
                }
                dst.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in st.m_Children)
            {
                if (child.m_Destroyed)
                {
                    continue;
                }
                GameObject cc = CopyTree(child.gameObject, map);
                cc.m_IsAsset = false;
                cc.transform.m_Parent = dt;
                dt.m_Children.Add(cc.transform);
            }
            return dst;
        }

        // puts the copy into the scene, where its scripts wake
        private static void Place(GameObject root, Transform parent, SpawnPose? pose)
        {
            foreach (Component c in root.GetComponentsInChildren<Component>(true))
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    PlayerLoop.Register(mb);
                }
            }
            Transform t = root.transform;
            root.m_IsAsset = false;
            if (parent != null)
            {
                t.m_Parent = parent;
                parent.m_Children.Add(t);
            }
            else
            {
                SceneRoots.AddRoot(t);
            }
            if (pose.HasValue)
            {
                t.position = pose.Value.position;
                t.rotation = pose.Value.rotation;
            }
            Lifecycle.OnHierarchyActiveChanged(root, false);
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in CopiedFields(from.GetType()))
            {
                f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
            }
        }

        // a script's saved fields; every field of the engine's own components
        private static IEnumerable<FieldInfo> CopiedFields(Type type)
        {
            Type stop = typeof(MonoBehaviour).IsAssignableFrom(type) ? typeof(MonoBehaviour) : typeof(Behaviour).IsAssignableFrom(type) ? typeof(Behaviour) : typeof(Component);
            for (Type t = type; t != null && t != stop; t = t.BaseType)
            {
                bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine", StringComparison.Ordinal);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (engine || IsSaved(f))
                    {
                        yield return f;
                    }
                }
            }
        }

        private static bool IsSaved(FieldInfo f)
        {
            return Placeholders.IsSerialized(f) && IsSavedType(f.FieldType);
        }

        // what the engine keeps in a saved object: values, strings, engine objects, arrays and lists of them, [Serializable] classes
        private static bool IsSavedType(Type t)
        {
            // Any struct counts here, and so do arrays of arrays and lists of lists. Unity's
            // serializer skips custom structs without [Serializable] and does not store a list or
            // array nested directly in another.
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && IsSavedType(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSavedType(t.GetGenericArguments()[0]);
            }
            return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !t.IsAbstract;
        }

        private static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null || depth > MaxDepth)
            {
                return v;
            }
            Object o = v as Object;
            if (!ReferenceEquals(o, null))
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Type t = v.GetType();
            if (t.IsValueType || v is string)
            {
                return v;
            }
            Array a = v as Array;
            if (a != null)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                }
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v)
                {
                    list.Add(CopyValue(e, map, depth + 1));
                }
                return list;
            }
            if (t.IsSerializable && !(v is Delegate))
            {
                return CopyPlain(v, map, depth + 1, false);
            }
            return v;
        }

        // a copy of a plain object: every field for engine objects, the saved fields otherwise
        private static object CopyPlain(object v, Dictionary<Object, Object> map, int depth, bool allFields)
        {
            Type t = v.GetType();
            object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true)
                : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
            {
                foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (bt == typeof(Object))
                    {
                        continue;
                    }
                    if (allFields)
                    {
                        f.SetValue(copy, f.GetValue(v));
                    }
                    else if (IsSaved(f))
                    {
                        f.SetValue(copy, CopyValue(f.GetValue(v), map, depth));
                    }
                }
            }
            return copy;
        }
    }
}
