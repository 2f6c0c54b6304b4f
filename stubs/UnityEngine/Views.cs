// Stands in for the Unity engine's saved prefabs where the code reads their content as data or
// they wire a call: a prefab that loads as a placeholder gets what its view says, the file
// Views/<prefab name>.txt of the data folder (GAME_DATA_DIR, else Data beside the program). One
// line an object, by its path in the prefab, then key=value pairs (a value with spaces in quotes):
// text= a label's text, click= / change= a button's or input's call to Script.Method, label= the
// input's label (a path), children= how many children it holds, component= an engine component of
// that class it carries (a widget's subclass), disabled= its component of that class saved
// disabled, exists=no none there (PARENT/* exists=no: none under PARENT but the lines'), active=no
// saved hidden. The objects
// stand in the order of the lines; a saved field of a script on the view's root holds the object of
// the field's name (FIELD_i for a list element), or the object whose line says slot=FIELD_i, or with
// prefab=P (the line's path is then the field's name) the prefab P, loaded as a placeholder with its
// own view. A saved field of a script on another object holds the object whose line says
// slot=../FIELD (the script on the line's parent; ../../FIELD on its grandparent ...; ./FIELD on the
// line's object itself), or the prefab
// of a line PARENT/FIELD prefab=P (the script on PARENT).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    internal static class Views
    {
        // prefabs that views hold (prefab=) stop at this depth
        private const int MaxDepth = 4;
        private static readonly Regex s_Line = new Regex("^(?<path>.+?)(?:\\s+(?<key>\\w+)=(?<value>\"[^\"]*\"|\\S*))*\\s*$");
        private static readonly Dictionary<string, List<Match>> s_Views = new Dictionary<string, List<Match>>();
        private static FieldInfo s_HotfixScripts;

        // the lines of a prefab's view; none without a file
        private static List<Match> Lines(string name)
        {
            List<Match> lines;
            if (s_Views.TryGetValue(name, out lines))
            {
                return lines;
            }
            string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
            if (string.IsNullOrEmpty(dir))
            {
                dir = Path.Combine(AppContext.BaseDirectory, "Data");
            }
            string file = Path.Combine(dir, "Views", name + ".txt");
            if (File.Exists(file))
            {
                lines = new List<Match>();
                foreach (string line in File.ReadAllLines(file))
                {
                    string l = line.Trim();
                    if (l.Length > 0 && l[0] != '#')
                    {
                        lines.Add(s_Line.Match(l));
                    }
                }
            }
            s_Views[name] = lines;
            return lines;
        }

        // gives the placeholder prefab root what the view of that name holds
        internal static void Apply(GameObject root, string name, int depth)
        {
            List<Match> lines = depth < MaxDepth ? Lines(name) : null;
            if (lines == null)
            {
                return;
            }
            if (root.m_ViewObjects == null)
            {
                root.m_ViewObjects = new Dictionary<string, GameObject>();
            }
            foreach (Match line in lines)
            {
                string path = line.Groups["path"].Value;
                Dictionary<string, string> keys = new Dictionary<string, string>();
                for (int i = 0; i < line.Groups["key"].Captures.Count; i++)
                {
                    keys[line.Groups["key"].Captures[i].Value] = line.Groups["value"].Captures[i].Value.Trim('"');
                }
                int slash = path.LastIndexOf('/');
                string last = path.Substring(slash + 1);
                if (keys.ContainsKey("prefab"))
                {
                    GameObject prefab = Placeholders.MakePrefab(keys["prefab"], depth + 1);
                    root.m_ViewObjects[path] = prefab;
                    if (slash >= 0)
                    {
                        Hold(root.transform.Find(path.Substring(0, slash)).gameObject, last, prefab);
                    }
                    continue;
                }
                if (keys.ContainsKey("exists") && keys["exists"] == "no")
                {
                    GameObject parent = slash < 0 ? root : root.transform.Find(path.Substring(0, slash)).gameObject;
                    if (parent.m_Absent == null)
                    {
                        parent.m_Absent = new List<string>();
                    }
                    parent.m_Absent.Add(last);
                    continue;
                }
                GameObject go = path == "." ? root : root.transform.Find(path).gameObject;
                go.m_Blank = false;
                if (!root.m_ViewObjects.ContainsKey(last))
                {
                    root.m_ViewObjects[last] = go;
                }
                foreach (KeyValuePair<string, string> key in keys)
                {
                    ApplyKey(root, go, key.Key, key.Value);
                }
            }
        }

        private static void ApplyKey(GameObject root, GameObject go, string key, string value)
        {
            switch (key)
            {
                case "text":
                    go.GetComponent<UILabel>().text = value;
                    break;
                case "click":
                    go.GetComponent<UIButton>().onClick.Add(NamedCall(go, value));
                    break;
                case "change":
                    go.GetComponent<UIInput>().onChange.Add(NamedCall(go, value));
                    break;
                case "label":
                    go.GetComponent<UIInput>().label = root.transform.Find(value).GetComponent<UILabel>();
                    break;
                case "slot":
                    // FIELD: of a script on the root; ./FIELD: on the line's object itself;
                    // ../FIELD, ../../FIELD: on the object one, two ... levels above it
                    Transform owner = value.StartsWith("./") || value.StartsWith("../") ? go.transform : root.transform;
                    if (value.StartsWith("./"))
                    {
                        value = value.Substring(2);
                    }
                    for (; value.StartsWith("../"); value = value.Substring(3))
                    {
                        owner = owner.parent;
                    }
                    Hold(owner.gameObject, value, go);
                    break;
                case "active":
                    go.SetActive(value != "no");
                    break;
                case "component":
                case "disabled":
                    foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        Type type = a.GetType(value);
                        if (type != null)
                        {
                            if (key == "component")
                            {
                                go.AddComponent(type);
                            }
                            else
                            {
                                ((Behaviour)go.GetComponent(type)).enabled = false;
                            }
                            break;
                        }
                    }
                    break;
                case "children":
                    int count = int.Parse(value);
                    if (count > 0)
                    {
                        go.transform.GetChild(count - 1);
                    }
                    break;
                default:
                    Debug.LogError("view of " + root.name + ": unknown key " + key);
                    break;
            }
        }

        // the saved field of a script on the owner (not the view's root) holds the object
        private static void Hold(GameObject owner, string field, GameObject held)
        {
            if (owner.m_ViewObjects == null)
            {
                owner.m_ViewObjects = new Dictionary<string, GameObject>();
            }
            owner.m_ViewObjects[field] = held;
        }

        // Script.Method, called on the object's side
        private static EventDelegate NamedCall(GameObject go, string value)
        {
            int dot = value.LastIndexOf('.');
            return new EventDelegate(go, value.Substring(0, dot), value.Substring(dot + 1));
        }

        // calls a method that a prefab names on the first script of that name from the holder up,
        // handing it the holder where it takes an object (as NGUI's button message does)
        internal static void Call(GameObject holder, string script, string method)
        {
            for (Transform t = holder.transform; t != null; t = t.m_Parent)
            {
                object target = FindScript(t.m_GameObject, script);
                if (target == null)
                {
                    continue;
                }
                MethodInfo one = Messages.FindMethod(target.GetType(), method, 1);
                if (one != null && one.GetParameters()[0].ParameterType == typeof(GameObject))
                {
                    one.Invoke(target, new object[] { holder });
                    return;
                }
                MethodInfo none = Messages.FindMethod(target.GetType(), method, 0);
                if (none == null)
                {
                    Debug.LogError(script + " has no method " + method);
                    return;
                }
                none.Invoke(target, null);
                return;
            }
            Debug.LogError("no script " + script + " on " + SceneRoots.PathOf(holder.transform) + " or above it");
        }

        // an engine component of that type name on the object, else a script of the hot-update
        // layer: those are not components, its own registry (ComponetFactory.allShowComponents, by
        // "instance id_object name", then by type name) holds them, as the runtime's adapters would
        internal static object FindScript(GameObject go, string script)
        {
            foreach (Component c in go.m_Components)
            {
                if (!c.m_Destroyed && c.GetType().Name == script)
                {
                    return c;
                }
            }
            if (s_HotfixScripts == null)
            {
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type factory = a.GetType("ComponetFactory");
                    if (factory != null)
                    {
                        s_HotfixScripts = factory.GetField("allShowComponents", BindingFlags.Public | BindingFlags.Static);
                        break;
                    }
                }
            }
            IDictionary all = s_HotfixScripts != null ? s_HotfixScripts.GetValue(null) as IDictionary : null;
            IDictionary scripts = all != null ? all[go.GetInstanceID() + "_" + go.name] as IDictionary : null;
            return scripts != null ? scripts[script] : null;
        }
    }
}
