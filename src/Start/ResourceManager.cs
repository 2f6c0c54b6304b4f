using UnityEngine;

/// <summary>
/// Loads resources that are wanted at once (Resources.Load) and the head boards of scene objects.
/// LoadBaseResource, the reading of the tables, is the other part of this class.
/// </summary>
public partial class ResourceManager
{
    public delegate void LoadHeadInfoDelegate(GameObject objHeadInfo);

    /// <summary>
    /// An instance of the resource at strPath, named strName when one is given, under parent when
    /// one is given, at pos and rot; null when there is no such resource.
    /// </summary>
    public static Object InstantiateResource(string strPath, string strName = null, Transform parent = null,
        Vector3 pos = default(Vector3), Quaternion rot = default(Quaternion))
    {
        Object res = Resources.Load(strPath);
        if (res == null)
        {
            Debug.LogError("ResourceManager: no resource " + strPath);
            return null;
        }
        Object inst = Object.Instantiate(res, pos, rot);
        GameObject go = inst as GameObject;
        if (go != null)
        {
            if (!string.IsNullOrEmpty(strName))
            {
                go.name = strName;
            }
            if (parent != null)
            {
                go.transform.parent = parent;
            }
        }
        return inst;
    }

    /// <summary>
    /// Loads the head board window nUIId (a UIInfo id) for objOwner and hands the instance, named
    /// strName, to delFun.
    /// </summary>
    public static void LoadHeadInfoPrefab(int nUIId, GameObject objOwner, string strName, LoadHeadInfoDelegate delFun)
    {
        UIManager.LoadItem(nUIId, (GameObject resItem, object param) =>
        {
            if (resItem != null)
            {
                resItem.name = strName;
            }
            delFun(resItem);
        }, objOwner);
    }

    /// <summary>
    /// Gives back a head board that LoadHeadInfoPrefab made.
    /// </summary>
    public static void UnLoadHeadInfoPrefab(GameObject objHeadInfo)
    {
        if (objHeadInfo == null)
        {
            return;
        }
        GameManager.gameManager.ABManager.Recycle(objHeadInfo);
    }
}
