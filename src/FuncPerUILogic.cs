/*
 * Drives a "function preview" panel that shows the icon, name and unlock-level text of an upcoming
 * feature and opens a tip window when clicked. Awake binds the widgets, subscribes the panel's
 * handlers for its own root, then asks FuncPerManager to check the preview state. Data arrives
 * through the FUNC_PERFERPARE_QUEST event into InitFuncPer, and FUNC_PER_SHOW / FUNC_PER_CLOSE
 * move the root on or off screen. The UI_CTRL and UI_CLOSE events, filtered by root name, add and
 * remove these per-panel subscriptions, and Dispose removes both layers.
 */
using Shark;
using UnityEngine;

public class FuncPerUILogic : ComponentBase
{
    private GameObject m_FuncPerRoot;
    private UISprite m_FuncIcon;
    private UILabel m_FuncName;
    private UILabel m_OpenLimit;
    private GameObject m_Effect;
    private Tab_FunctionPrepare m_Data;
    private Vector3 m_Close;
    private bool m_bIsShow;

    private void InitInspector()
    {
        // Off-screen position used by CloseFuncPer, so the panel is hidden by moving it rather
        // than by deactivating the root object.
        m_Close = new Vector3(5000, 5000, 0);
        m_bIsShow = false;
        var vList = GetAttrList();
        // Widgets are bound by fixed index in the attribute list (0 root, 1 icon, 2 name, 3 level
        // label, 4 effect, 5 button), so reordering that list in the prefab breaks these bindings.
        m_FuncPerRoot = vList.m_lstGameObj[0];
        m_FuncIcon = vList.m_lstGameObj[1].GetComponent<UISprite>();
        m_FuncName = vList.m_lstGameObj[2].GetComponent<UILabel>();
        m_OpenLimit = vList.m_lstGameObj[3].GetComponent<UILabel>();
        m_Effect = vList.m_lstGameObj[4];
        EventDelegate.Add(vList.m_lstGameObj[5].GetComponent<UIButton>().onClick, ItemBtnOnClick);
    }

    public override void Awake()
    {
        // The handlers are subscribed before Start calls CheckFuncPerpare, so any preview events
        // raised during that check can reach InitFuncPer and ShowFuncPer.
        InitInspector();
        HandleOnEnable(rootObj.name);
        Start();
        // These two subscriptions last until Dispose and switch the per-panel subscriptions on and
        // off whenever this UI is shown or closed.
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_CTRL, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_CLOSE, HandleOnDisable);
    }

    private void Start()
    {
        GameManager.gameManager.FuncPerManager.CheckFuncPerpare();
    }

    void HandleOnEnable(string str)
    {
        // UI_CTRL is broadcast for every UI, so the handler only continues when IsEqualObjName
        // accepts the name as this panel's root.
        if (!IsEqualObjName(str)) return;
        CEventManager.Instance.RegisterEvent<Tab_FunctionPrepare>(EEventType.FUNC_PERFERPARE_QUEST, InitFuncPer);
        CEventManager.Instance.RegisterEvent(EEventType.FUNC_PER_SHOW, ShowFuncPer);
        CEventManager.Instance.RegisterEvent(EEventType.FUNC_PER_CLOSE, CloseFuncPer);
        CEventManager.Instance.RegisterEvent(EEventType.FUNC_PER_EFFECT_SHOW, ShowFuncPerEffect);
        CEventManager.Instance.RegisterEvent(EEventType.FUNC_PER_EFFECT_CLOSE, CloseFuncPerEffect);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.TaskGoal_StatusChanged, ControlEffect2);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.MENU_SHOW_EFFECT_CTRL, ControlEffect);
    }

    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str)) return;
        CEventManager.Instance.UnRegisterEvent<Tab_FunctionPrepare>(EEventType.FUNC_PERFERPARE_QUEST, InitFuncPer);
        CEventManager.Instance.UnRegisterEvent(EEventType.FUNC_PER_SHOW, ShowFuncPer);
        CEventManager.Instance.UnRegisterEvent(EEventType.FUNC_PER_CLOSE, CloseFuncPer);
        CEventManager.Instance.UnRegisterEvent(EEventType.FUNC_PER_EFFECT_SHOW, ShowFuncPerEffect);
        CEventManager.Instance.UnRegisterEvent(EEventType.FUNC_PER_EFFECT_CLOSE, CloseFuncPerEffect);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.TaskGoal_StatusChanged, ControlEffect2);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.MENU_SHOW_EFFECT_CTRL, ControlEffect);
    }

    /// <summary>
    /// 更新数据
    /// </summary>
    /// <param name="vData">数据</param>
    private void InitFuncPer(Tab_FunctionPrepare vData)
    {
        // Rebinds all widgets and resets m_bIsShow to false before the new record is applied.
        InitInspector();
        m_Data = vData;
        m_FuncIcon.spriteName = vData.FuncIcon;
        m_FuncName.text = vData.FunctionName;
        // The level prefix is the same in both branches; only the appended dictionary text
        // changes, e.g. FuncClass 371 takes the first key and 370 takes the second.
        if (vData.FuncClass > 370)
        {
            m_OpenLimit.text = ixlavo.hotfix.Utils.GetLvlString(vData.FuncClass, true) + " " + StrDictionary.GetClientDictionaryString("#{1669144}");
        }
        else
        {
            m_OpenLimit.text = ixlavo.hotfix.Utils.GetLvlString(vData.FuncClass, true) + " " + StrDictionary.GetClientDictionaryString("#{1662021}");
        }
    }

    /// <summary>
    /// 特效显示
    /// </summary>
    void ShowFuncPerEffect()
    {
        m_bIsShow = true;
    }

    /// <summary>
    /// 特效关闭
    /// </summary>
    void CloseFuncPerEffect()
    {
        m_bIsShow = false;
    }

    void ControlEffect2(bool bFlag)
    {
    }

    void ControlEffect(bool bFlag)
    {
        // The effect is shown only when the menu-effect flag is on and either bFlag or the
        // copy-scene flag is true, e.g. bFlag false, IsCopySceneUI true and IsShowMenuEffect true
        // turns it on.
        m_Effect.SetActive((bFlag || GameManager.gameManager.PlayerDataPool.IsCopySceneUI) && GameManager.gameManager.PlayerDataPool.IsShowMenuEffect);
    }

    /// <summary>
    /// 显示
    /// </summary>
    void ShowFuncPer()
    {
        // Restores the root to its local origin, undoing the off-screen offset set by
        // CloseFuncPer.
        m_FuncPerRoot.transform.localPosition = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// 关闭
    /// </summary>
    void CloseFuncPer()
    {
        m_FuncPerRoot.transform.localPosition = m_Close;
    }

    /// <summary>
    /// LOGIC: Button点击事件
    /// </summary>
    public void ItemBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        // m_Data stays null until a FUNC_PERFERPARE_QUEST event has reached InitFuncPer, so a
        // click before that only logs an error.
        if (m_Data != null)
            UIManager.ShowUI(213, OpenUIOnCall_TipFuncPer);
        else
            Debug.LogError("m_Data Is Null");
    }

    /// <summary>
    /// Runs once UI 213 has been opened, and hands it the current record through
    /// FUNC_PERFERPARE_SHOW_TIP.
    /// </summary>
    void OpenUIOnCall_TipFuncPer(bool bSync, object[] vParams)
    {
        CEventManager.Instance.FireEvent<Tab_FunctionPrepare>(EEventType.FUNC_PERFERPARE_SHOW_TIP, m_Data);
    }

    public override void Dispose()
    {
        // Removes the per-panel subscriptions first, while rootObj is still available for the name
        // check, then drops widget references and the global UI events.
        HandleOnDisable(rootObj.name);
        m_FuncPerRoot = null;
        m_FuncIcon = null;
        m_FuncName = null;
        m_OpenLimit = null;
        m_Effect = null;
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_CTRL, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_CLOSE, HandleOnDisable);
    }
}
