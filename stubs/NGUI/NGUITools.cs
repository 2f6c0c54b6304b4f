// Replaces NGUI's NGUITools (written from its callers in src/): adding, activating, finding,
// layering and destroying objects of the hierarchy.
using UnityEngine;

public static class NGUITools
{
    // A new empty child of `parent`, on its layer.
    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject();
        Attach(parent, go);
        return go;
    }

    // A copy of `prefab` as a child of `parent`, on its layer, at the parent's origin.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        Attach(parent, go);
        return go;
    }

    // As above; with `isActive`, the copy is also made active.
    public static GameObject AddChild(GameObject parent, GameObject prefab, bool isActive)
    {
        GameObject go = AddChild(parent, prefab);
        if (isActive && go != null)
        {
            go.SetActive(true);
        }
        return go;
    }

    private static void Attach(GameObject parent, GameObject go)
    {
        if (go == null || parent == null)
        {
            return;
        }
        Transform t = go.transform;
        t.SetParent(parent.transform, false);
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
    }

    // A new child of `go` with a sprite of `atlas` on it.
    public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName, int depth)
    {
        GameObject child = AddChild(go);
        child.name = "Sprite";
        UISprite sprite = child.AddComponent<UISprite>();
        sprite.depth = depth;
        sprite.atlas = atlas;
        sprite.spriteName = spriteName;
        return sprite;
    }

    // Gives the object a box collider the size of its widget.
    public static BoxCollider AddWidgetCollider(GameObject go)
    {
        if (go == null)
        {
            return null;
        }
        BoxCollider box = Find<BoxCollider>(go);
        if (box == null)
        {
            box = go.AddComponent<BoxCollider>();
        }
        UIWidget w = Find<UIWidget>(go);
        if (w != null)
        {
            box.center = w.LocalCenter();
            box.size = new Vector3(w.width, w.height, 0f);
        }
        return box;
    }

    // The depth at which the object takes touches: its widget's depth, or the lowest depth of the
    // widgets under it, or 0.
    public static int CalculateRaycastDepth(GameObject go)
    {
        UIWidget w = Find<UIWidget>(go);
        if (w != null)
        {
            return w.depth;
        }
        UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>();
        if (widgets.Length == 0)
        {
            return 0;
        }
        int depth = int.MaxValue;
        for (int i = 0; i < widgets.Length; ++i)
        {
            if (widgets[i].enabled)
            {
                depth = Mathf.Min(depth, widgets[i].depth);
            }
        }
        return depth == int.MaxValue ? 0 : depth;
    }

    // Takes the object out of its parent and destroys it.
    public static void Destroy(Object obj)
    {
        if (obj == null)
        {
            return;
        }
        GameObject go = obj as GameObject;
        if (go != null)
        {
            go.transform.SetParent(null);
        }
        Object.Destroy(obj);
    }

    // Destroys every child, taking each out at once so the parent is empty straight away.
    public static void DestroyChildren(this Transform t)
    {
        if (t == null)
        {
            return;
        }
        while (t.childCount > 0)
        {
            Transform child = t.GetChild(0);
            child.SetParent(null);
            Object.Destroy(child.gameObject);
        }
    }

    // The first component of type T on the object or above it.
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null)
        {
            return null;
        }
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = Find<T>(t.gameObject);
            if (comp != null)
            {
                return comp;
            }
        }
        return null;
    }

    public static void SetActive(GameObject go, bool state, bool compatibilityMode)
    {
        if (go != null)
        {
            go.SetActive(state);
        }
    }

    // Puts the object and everything under it on `layer`.
    public static void SetLayer(GameObject go, int layer)
    {
        if (go == null)
        {
            return;
        }
        go.layer = layer;
        SetChildLayer(go.transform, layer);
    }

    // Puts everything under `t` on `layer`.
    public static void SetChildLayer(Transform t, int layer)
    {
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform child = t.GetChild(i);
            child.gameObject.layer = layer;
            SetChildLayer(child, layer);
        }
    }

    // A component of type T already on the object (none is made for a placeholder).
    internal static T Find<T>(GameObject go) where T : Component
    {
        if (go == null)
        {
            return null;
        }
        T[] found = go.GetComponents<T>();
        return found.Length > 0 ? found[0] : null;
    }
}
