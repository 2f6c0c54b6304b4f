/*
 * Shows queued achievement unlocks one at a time in a fading popup, reading ids from the head of
 * the honor data queue. When the alpha tween finishes, OnComplete hides the panel, drops the head
 * and calls ContinueShow, which shows the next id or closes the notify UI once the queue is empty.
 * While this UI is open, Bag_AddItem events also call ContinueShow.
 */
using Shark;
using UnityEngine;

public class AchievementNotify : ComponentBase
{
    public GameObject m_mainPanel;
    public UISprite m_achvIcon;
    public UILabel m_achvNameLabel;
    public UILabel m_achvContentLabel;
    public UILabel m_achvPointLabel;
    private TweenAlpha m_tweenAlpha;
    private HonorData m_honorData;
    public override void Awake()
    {
        // Runs the open handler at once with this object's own name, since the UI_OpenUI
        // registration below only catches later openings; Start is then called here by hand to
        // cache the honor data and tween.
        SetAttributes();
        HandleOnEnable(rootObj.name);
        Start();

        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_OpenUI, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_CloseUI, HandleOnDisable);
    }
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_OpenUI, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_CloseUI, HandleOnDisable);
    }
    private void SetAttributes()
    {
        // Widgets are bound by fixed position: indexes 0 to 4 are panel, icon, name, content and
        // points, and index 5 must carry a UIButton that gets the close handler.
        AttributeList attr = GetAttrList();
        m_mainPanel = attr.m_lstGameObj[0];
        m_achvIcon = attr.m_lstGameObj[1].GetComponent<UISprite>();
        m_achvNameLabel = attr.m_lstGameObj[2].GetComponent<UILabel>();
        m_achvContentLabel = attr.m_lstGameObj[3].GetComponent<UILabel>();
        m_achvPointLabel = attr.m_lstGameObj[4].GetComponent<UILabel>();
        attr.m_lstGameObj[5].GetComponent<UIButton>().onClick.Add(new EventDelegate(CloseBtnOnClick));
    }
    private void Start()
    {
        m_honorData = GameManager.gameManager.PlayerDataPool.HonorData;
        m_tweenAlpha = m_mainPanel.GetComponent<TweenAlpha>();
    }
    private void ContinueShow()
    {
        if (m_honorData == null)
        {
            return;
        }
        // Does nothing while an entry is still fading or while combat power is on show, leaving
        // the queue for a later call.
        if (!m_honorData.IsOnNotifying
            && !GameManager.gameManager.PlayerDataPool.HonorData.IsCombatPowerOnShow)   //战力的此时要显示出来了
        {
            if (m_honorData.m_qeueNewAchvOnPlaying.Count > 0)
            {
                StartShow(m_honorData.m_qeueNewAchvOnPlaying[0]);
            }
            else
            {
                UIManager.CloseUI(UIInfo.AchievementPanelNotify);
            }
        }
    }

    private void StartShow(int achvId)
    {
        m_honorData.IsOnNotifying = true;
        m_mainPanel.SetActive(true);
        // The tween's finish callback drives the queue, so it is set and restarted before the
        // lookup; an unknown id still runs the tween and is dropped by OnComplete.
        m_tweenAlpha.SetOnFinished(new EventDelegate.Callback(OnComplete));
        m_tweenAlpha.ResetToBeginning();
        m_tweenAlpha.enabled = true;
        Tab_AchievementBase achvData = DataInstance<Tab_AchievementBase>.Instance.GetDataById(achvId);
        if (achvData == null)
        {
            return;
        }
        m_achvNameLabel.text = achvData.Name;
        m_achvContentLabel.text = StrDictionary.GetClientDictionaryString("#{" + achvData.StrDictID + "}");
        UIManager.SetSprite(m_achvIcon, achvData.Icon);
        m_achvPointLabel.text = string.Concat(achvData.AchievementPoint);
    }

    public void OnComplete()
    {

        m_mainPanel.SetActive(false);
        m_honorData.IsOnNotifying = false;
        // Only the head is removed, matching index 0 shown by StartShow; the Count guard avoids
        // RemoveAt on an empty list.
        if (m_honorData.m_qeueNewAchvOnPlaying.Count > 0)
        {
            m_honorData.m_qeueNewAchvOnPlaying.RemoveAt(0);
        }
        ContinueShow();
    }
    public void CloseBtnOnClick()
    {

        OnComplete();
        UIManager.CloseUI(UIInfo.AchievementNotify);
        UIManager.CloseUI(UIInfo.AchieveMsgBox);

        // The honor panel opens only if this entry isn't flagged to skip and none of the three
        // honor or title panels is open; its callback fires UI_Achievement with -1.
        if (!m_honorData.IsSkipThisAchievement
            && !(UIManager.GetUIByUIInfo(UIInfo.HonorPanel) != null)
            && !(UIManager.GetUIByUIInfo(UIInfo.HonorPanelNew) != null)
            && !(UIManager.GetUIByUIInfo(UIInfo.TitleChoosePanelNew) != null))
        {
            UIManager.ShowUI(UIInfo.HonorPanel, (bool bSuccess, object[] objs) => { CEventManager.Instance.FireEvent<int>(EEventType.UI_Achievement, -1); }, new object[] { -1 });
        }

    }

    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        { return; }

        CEventManager.Instance.RegisterEvent(EEventType.Bag_AddItem, ContinueShow);
        UIManager.AddMask(UIPathData.GetUIPathData(UIInfo.AchievementPanelNotify));
    }

    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        { return; }

        CEventManager.Instance.UnRegisterEvent(EEventType.Bag_AddItem, new MyEventHandler(ContinueShow));
        UIManager.RemoveMask(UIPathData.GetUIPathData(UIInfo.AchievementPanelNotify));
    }
}
