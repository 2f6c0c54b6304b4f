using UnityEngine;

/// <summary>
/// The engine's object calls that the components make as a MonoBehaviour would, unqualified:
/// making, destroying and keeping scene objects.
/// </summary>
public abstract partial class ComponentBase
{
    protected static T Instantiate<T>(T original) where T : Object
    {
        return Object.Instantiate(original);
    }

    protected static T Instantiate<T>(T original, Transform parent) where T : Object
    {
        return Object.Instantiate(original, parent);
    }

    protected static void Destroy(Object obj)
    {
        Object.Destroy(obj);
    }

    protected static void DestroyImmediate(Object obj)
    {
        Object.DestroyImmediate(obj);
    }

    protected static void DontDestroyOnLoad(Object target)
    {
        Object.DontDestroyOnLoad(target);
    }
}
