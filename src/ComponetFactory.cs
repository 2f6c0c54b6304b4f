/*
 * Keeps a global registry of components, keyed first by the "instanceId_name" of their GameObject
 * and then by the short name of the component type, and creates, looks up and removes components
 * through it. CheckAndCreateComponent returns a registered component or takes one from
 * ComponentPools, can run ProcessInit on it, and registers it. Removal deletes the registry entry
 * and then calls ProcessDispose unless the component is marked fromGoBack. Child lookups walk the
 * transform tree depth-first. The registry is static and is replaced whenever a factory is
 * constructed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public class ComponetFactory
{
    // gameobject 对应它上面组件的所有的字典
    public static Dictionary<string, Dictionary<string, ComponentBase>> allShowComponents;
    private static ComponetFactory inst;

    public ComponetFactory()
    {
        // Constructing any factory, not only through Inst, replaces the shared static registry.
        allShowComponents = new Dictionary<string, Dictionary<string, ComponentBase>>();
    }
    public static ComponetFactory Inst
    {
        get
        {
            if (inst == null)
            {
                inst = new ComponetFactory();
            }
            return inst;
        }
        set { inst = value; }
    }
    //检查是不是有对应的组件
    public bool CheckHasComponent(GameObject obj, ComponentBase comp)
    {
        string name = obj.GetInstanceID() + "_" + obj.name;

        // An unregistered object yields no entry, and the key matches the one used by AddComponent.
        Dictionary<string, ComponentBase> dic = null;
        allShowComponents.TryGetValue(name, out dic);
        if (dic == null)
        {
            return false;
        }
        // Only the short type name is compared, so types with the same name in different
        // namespaces share one slot.
        if (dic.ContainsKey(comp.GetType().Name))
        {
            return true;
        }
        return false;
    }

    //检查是否是初始化资源
    public T CheckAndCreateComponent<T>(GameObject obj
        , bool needInit = true
        , GameObject prefabObj = null)
        where T : ComponentBase
    {

        var component = CheckAndCreateComponent(obj, typeof(T), needInit, prefabObj);
        return (T)(object)component;
    }

    public ComponentBase CheckAndCreateComponent(GameObject obj
        , Type type
        , bool needInit = true
        , GameObject prefabObj = null)
    {
        // The lookup strips "(Clone)" from the object's name before building the key.
        ComponentBase component = GetComponent(obj, type.Name);
        if (component == null)
        {
            // A pooled or new component gets its root set here even when needInit is false.
            component = ComponentPools.GetInst().GetComponentInPools(obj, type);
            component.rootObj = obj;
            component.rootTransform = obj.transform;
        }
        if (needInit)
        {
            // ProcessInit does nothing for a component that is already initialized.
            component.ProcessInit(obj);
        }
        // Registration uses the component's own rootObj; if a component with the same type name is
        // already registered there, the existing entry is kept.
        AddComponent(component.rootObj, component);
        return component;
    }


    //添加对应的组件管理
    public void AddComponent(GameObject o, ComponentBase comp)
    {
        Dictionary<string, ComponentBase> setCom = null; //

        string objClass = o.GetInstanceID() + "_" + o.name;
        allShowComponents.TryGetValue(objClass, out setCom);
        if (setCom == null)
        {
            setCom = new Dictionary<string, ComponentBase>();
        }
        if (!setCom.ContainsKey(comp.GetType().Name))
        {
            setCom.Add(comp.GetType().Name, comp);
        }
        // Writing back is what stores a newly created inner dictionary.
        allShowComponents[objClass] = setCom;
    }

    //获取对应的obj的组件
    public ComponentBase GetComponent(ComponentBase comp)
    {
        // Uses the key stored at ProcessInit, so a component that was never initialized has an
        // empty CompName and is not found.
        string objName = comp.CompName;
        return GetComponent(objName, comp.GetType().Name);
    }
    public T GetComponent<T>(GameObject o, GameObject prefabObj = null) where T : ComponentBase
    {
        var component = GetComponent(o, typeof(T).Name, prefabObj);
        return (T)(object)component;
    }

    public ComponentBase GetComponent(GameObject obj, string compName, GameObject prefabObj = null)
    {
        //如果有预制件那么根据预制件生成一个对应组件实例对
        GameObject realObj = obj;
        if (prefabObj != null)
        {
            realObj = prefabObj;
        }

        // This renames the GameObject itself; for example "Item(Clone)" becomes "Item", so later
        // keys built from it, including the one in ProcessInit, use the stripped name.
        realObj.name = realObj.name.Replace("(Clone)", "");
        string objClass = realObj.GetInstanceID() + "_" + realObj.name;
        return GetComponent(objClass, compName);
    }

    //获取对应的obj的组件
    ComponentBase GetComponent(string objName, string ttype)
    {
        Dictionary<string, ComponentBase> setCom = null;
        allShowComponents.TryGetValue(objName, out setCom);
        if (setCom == null)
        {
            return null;
        }
        ComponentBase comp = null;
        setCom.TryGetValue(ttype, out comp);
        return comp;

    }

    //移除对应的组件
    public void RemoveComponent(ComponentBase comp)
    {
        string objName = comp.CompName;
        RemoveComponent(objName, comp.GetType().Name);
    }
    //移除对应的组件
    void RemoveComponent(string objName, string ttypeName)
    {
        Dictionary<string, ComponentBase> setCom = null;
        allShowComponents.TryGetValue(objName, out setCom);
        if (setCom == null)
        {
            return;
        }
        ComponentBase c = null;
        setCom.TryGetValue(ttypeName, out c);
        // The entry is removed even when fromGoBack keeps the component from being disposed.
        setCom.Remove(ttypeName);
        if (setCom.Count == 0)
        {
            // An object whose last component is removed drops out of the outer map.
            allShowComponents.Remove(objName);
        }
        else
        {
            allShowComponents[objName] = setCom;
        }
        if (c != null)
        {
            if (!c.fromGoBack)
            {
                c.ProcessDispose();
            }

        }
    }

    //移除对应的组件
    public void RemoveComponent(GameObject o, Type ttype)
    {
        // Builds the key from the object's current name without stripping "(Clone)".
        string objClass = o.GetInstanceID() + "_" + o.name;
        RemoveComponent(objClass, ttype.Name);
    }
    //--------------------- 遍历子gameobject

    /// <summary>
    /// 获取子物体的cmp
    /// </summary>
    public T[] GetComponentsInChildren<T>(GameObject o, bool includeInactive = false, GameObject prefaObj = null) where T : ComponentBase
    {
        List<T> result = new List<T>();

        // Children are collected before the object itself, in depth-first post-order; the prefab
        // argument applies only to the starting object.
        for (int i = 0; i < o.transform.childCount; i++)
        {
            result.AddRange(GetComponentsInChildren<T>(o.transform.GetChild(i).gameObject, includeInactive, null));
        }
        // Without includeInactive, an inactive object's own component is skipped, but its children
        // were already searched, each filtered by its own activeSelf.
        if (!includeInactive && !o.activeSelf)
        {
            return result.ToArray();
        }
        T t = GetComponent<T>(o, prefaObj);
        if (t != null)
        {
            result.Add(t);
        }
        return result.ToArray();
    }
    //得到子组件
    public T GetComponentInChildren<T>(GameObject o, bool includeInactive = false, GameObject prefaObj = null) where T : ComponentBase
    {
        // Returns the first match of a depth-first search that checks children before the object
        // itself.
        for (int i = 0; i < o.transform.childCount; i++)
        {
            T t = GetComponentInChildren<T>(o.transform.GetChild(i).gameObject, includeInactive, prefaObj);
            if (t != null)
            {
                return t;
            }
        }
        if (!includeInactive && !o.activeSelf)
        {
            return null;
        }
        return GetComponent<T>(o, prefaObj);
    }
    // 销毁ngui panel时children cmp
    public void DestroyChildren<T>(GameObject o, GameObject prefaObj = null) where T : ComponentBase
    {
        T[] coms = GetComponentsInChildren<T>(o, true, prefaObj);
        T rootCom = GetComponent<T>(o, prefaObj);
        for (int i = 0; i < coms.Length; i++)
        {
            // The component on the root object survives; only components found below it are
            // removed.
            if (coms[i] == rootCom)
            {
                continue;
            }
            RemoveComponent(coms[i]);
        }
        // Components are removed first, so their disposal runs before NGUI destroys the child
        // objects.
        NGUITools.DestroyChildren(o.transform);
    }
    public void RemoveAll()
    {
        // Components are gathered first because ProcessDispose removes children through the
        // factory, which changes allShowComponents and would break the enumeration.
        List<ComponentBase> cc = new List<ComponentBase>();
        CEventManager.Instance.Clear();
        foreach (var d in allShowComponents)
        {
            foreach (var oneKv in d.Value)
            {
                var c = oneKv.Value;
                // Components whose root object is named "LoginUI" or "PlacardUI" are left in
                // place.
                if (c != null && !c.IsEqualObjName("LoginUI") && !c.IsEqualObjName( "PlacardUI"))
                {
                    cc.Add(c);
                }
            }
        }
        for (int i = 0; i < cc.Count; i++)
        {
            // Disposed components stay registered here; only their children are removed from the
            // registry.
            cc[i].ProcessDispose();
        }
        //最后清理gc
        GC.Collect();
    }
}

/// <summary>
/// Holds a GameObject with its transform and a name-keyed component map; the constructor sets only
/// the object and an empty map, leaving rootTransform null.
/// </summary>
public class RootObj
{
    public GameObject rootObj;
    public Transform rootTransform;
    public Dictionary<string, ComponentBase> components;

    public RootObj(GameObject o)
    {
        components = new Dictionary<string, ComponentBase>();
        rootObj = o;
    }
}
