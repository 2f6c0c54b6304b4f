/*
 * Shows a single collect button near a gathering point and runs a caller-supplied callback when it
 * is clicked. When the OnShowUI_GroupPointCollectPanel event fires with a sprite, callback and
 * arguments, ShowCollectItem stores them along with the player's position at that moment. Each
 * frame, the button is hidden again once the player flies or moves more than 2 units away. It is
 * also hidden when the main player enters a skill progress. The event handlers are added on enable
 * and removed on disable or dispose.
 */
using Shark;
using UnityEngine;

/// <summary>
/// 作用： 集结点采集逻辑
/// </summary>
public class GroupPointCollectLogic : ComponentBase
{
    public UIButton collectItemButton;
    private Vector3 m_CollectPosition = Vector3.zero;
    public delegate void CollectItemClickDelegate(object[] objs);
    private CollectItemClickDelegate m_CollectItemClickDelegate;
    private object[] m_Param;
    /// <summary>
    /// This is set by ShowCollectItem and cleared when the per-frame check hides the button; the
    /// distance check runs only while it is set.
    /// </summary>
    private bool m_bIsShowingCollect;
    /// <summary>
    /// When set, a click hides the button before invoking the callback.
    /// </summary>
    private bool m_bDisableByClick;
    
    public override void Awake()
    {
        collectItemButton = GetAttrList().m_lstUIButton[0];

        OnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIEvent_ComponentOnEnable, OnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIEvent_ComponentOnDisable, OnDisable);
    }

    private void OnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        // These listeners exist only while the panel is enabled, so show requests and progress
        // notices that arrive while it is disabled are ignored.
        CEventManager.Instance.RegisterEvent<bool, string, CollectItemClickDelegate, object[]>(EEventType.OnShowUI_GroupPointCollectPanel, ShowCollectItem);
        CEventManager.Instance.RegisterEvent(EEventType.MainPlayerSkillProgressingEnterNotify, ProgressBarNotify);

        UIEventListener.Get(collectItemButton.gameObject).onClick = OnCollectIconClick;
    }

    public override void Dispose()
    {
	    OnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIEvent_ComponentOnEnable, OnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIEvent_ComponentOnDisable, OnDisable);
    }

    private void OnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent(EEventType.MainPlayerSkillProgressingEnterNotify, ProgressBarNotify);
        CEventManager.Instance.UnRegisterEvent<bool, string, CollectItemClickDelegate, object[]>(EEventType.OnShowUI_GroupPointCollectPanel, ShowCollectItem);
    }

    /// <summary>
    /// 点击集结点显示采集界面
    /// </summary>
    private void ShowCollectItem(bool bDisableByClick, string spriteName, CollectItemClickDelegate collectItemClickDelegate, object[] param)
    {
        // Skips showing during a skill progress, which matches ProgressBarNotify hiding the button
        // when one starts.
        if (Singleton<ObjManager>.Instance.MainPlayer.IsSkillProgressing)
            return;
        
        m_bDisableByClick = bDisableByClick;
        collectItemButton.normalSprite = spriteName;
        collectItemButton.gameObject.SetActive(true);
        m_CollectItemClickDelegate = collectItemClickDelegate;
        m_Param = param;
        // Stored as the anchor for the distance test in LateUpdate.
        m_CollectPosition = Singleton<ObjManager>.Instance.MainPlayer.Position;
        m_bIsShowingCollect = true;
    }

    /// <summary>
    /// 采集图标点击
    /// </summary>
    private void OnCollectIconClick(GameObject go)
    {
        if (m_bDisableByClick)
        {
            collectItemButton.gameObject.SetActive(false);
        }

        if (m_CollectItemClickDelegate != null)
        {
            m_CollectItemClickDelegate(m_Param);
        }
    }

    public override void Update()
    {
        base.Update();
        LateUpdate();
    }

    private void LateUpdate()
    {
        if (m_bIsShowingCollect)
        {
            // The threshold is more than 2 by MyUtility.GetDistance2D from the stored position.
            // Flying hides the button regardless of distance.
            if (Singleton<ObjManager>.Instance.MainPlayer.IsFlying || MyUtility.GetDistance2D(m_CollectPosition, Singleton<ObjManager>.Instance.MainPlayer.Position) > 2f)
            {
                collectItemButton.gameObject.SetActive(false);
                m_bIsShowingCollect = false;
            }
        }
    }
    private void ProgressBarNotify()
    {
        if (collectItemButton.gameObject && collectItemButton.gameObject.activeSelf == true)
        {
            collectItemButton.gameObject.SetActive(false);
        }
    }
}
