using System.Collections.Generic;
using Shark;

/// <summary>
/// One screen of the UI catalogue (Tab_UIInfo): the prefab under "UI/" + path, the layer root it
/// opens under, its panel depth, blur, pop animation and loading spinner. The window object that
/// the prefab makes is named after the last part of the path, and that name is the key under which
/// UIManager.RegisterUILogic files the screen's logic class.
/// </summary>
public class UIPathData
{
    /// <summary>
    /// The layer roots, from the bottom up. GetAcitiveUILayer scans them from 8 down, and layer 7,
    /// the message layer, is the one that holds the bubble windows.
    /// </summary>
    public enum UIType
    {
        TYPE_BASE = 2,
        TYPE_POP = 3,
        TYPE_STORY = 4,
        TYPE_TIP = 5,
        TYPE_MENUPOP = 6,
        TYPE_MESSAGE = 7,
        TYPE_DEATH = 8,
    }

    /// <summary>
    /// The panel sorting layer of each UIType.
    /// </summary>
    public static readonly string[] LayerName = { "Default", "Default", "BaseUI", "PopUI", "StoryUI", "TipUI", "MenuPopUI", "MessageUI", "DeathUI" };

    /// <summary>
    /// The screens read so far, by window name.
    /// </summary>
    public static Dictionary<string, UIPathData> m_DicUIName = new Dictionary<string, UIPathData>();

    private static Dictionary<int, UIPathData> m_DicUIId = new Dictionary<int, UIPathData>();

    public int id;
    public string name;
    public string path;
    public UIType uiType;
    public int nLayer;
    public bool isShowBlurBg;
    public int nAnimationType;
    public bool IsShowJuHua;
    public int NoShowSceneId = -1;
    public string uiGroupName;
    public bool isMainAsset;
    // A closed window's logic is disposed (UIManager.TryDestroyUI), so no window is kept for
    // reuse: closed, or hidden by another pop window (which puts it on the reopen stack), it is
    // destroyed, and opened again it is made anew, as on low-end iOS.
    public bool isDestroyOnUnload = true;

    private UIPathData(int nId, Tab_UIInfo tabInfo)
    {
        id = nId;
        path = tabInfo.Path;
        int nSlash = path.LastIndexOf('/');
        name = nSlash >= 0 ? path.Substring(nSlash + 1) : path;
        uiType = (UIType)tabInfo.Type;
        nLayer = tabInfo.Layer;
        isShowBlurBg = tabInfo.BlurBg;
        nAnimationType = tabInfo.AnimationType;
        IsShowJuHua = tabInfo.IsShowJuHua;
    }

    /// <summary>
    /// The screen with UIInfo id nId; null when the catalogue has no such row. The same object is
    /// returned each time, so a change a caller makes to it stays.
    /// </summary>
    public static UIPathData GetUIPathData(int nId)
    {
        UIPathData data;
        if (m_DicUIId.TryGetValue(nId, out data))
        {
            return data;
        }
        Tab_UIInfo tabInfo = DataInstance<Tab_UIInfo>.Instance.GetDataById(nId);
        if (tabInfo == null)
        {
            return null;
        }
        data = new UIPathData(nId, tabInfo);
        m_DicUIId[nId] = data;
        m_DicUIName[data.name] = data;
        return data;
    }

    /// <summary>
    /// The screen whose window object has this name; null when no row of the catalogue makes it.
    /// </summary>
    public static UIPathData GetUIPathData(string strName)
    {
        UIPathData data;
        if (strName == null)
        {
            return null;
        }
        if (!m_DicUIName.TryGetValue(strName, out data))
        {
            foreach (int nId in DataInstance<Tab_UIInfo>.Instance.GetData().Keys)
            {
                GetUIPathData(nId);
            }
            m_DicUIName.TryGetValue(strName, out data);
        }
        return data;
    }
}
