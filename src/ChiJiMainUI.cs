/*
 * Hosts the mode's main window: two tabs (match and reward panels) plus a point counter. Awake
 * binds widgets and runs Start, which attaches the panel components, shows the point balance and
 * reopens the tab remembered in the UI cache. A tab click hides both panels, stores that tab's
 * index back into the cache and shows the chosen panel.
 */
using System.Collections.Generic;
using Shark;
using UnityEngine;

//吃鸡主界面
public class ChiJiMainUI : ComponentBase
{
    private GameObject m_MatchPanel;
    private GameObject m_RewardPanel;

    private GameObject m_MatchBtn;
    private GameObject m_RewardBtn;

    private UILabel m_ChiJiPointLabel;

    private void InitInspector()
    {
        AttributeList attrList = rootObj.transform.GetComponent<AttributeList>();
        List<GameObject> lstGo = attrList.m_lstGameObj;
        List<UILabel> lstLable = attrList.m_lstLabel;
        List<UISprite> lstSprite = attrList.m_lstSprite;
        List<UITexture> lstTexture = attrList.m_lstTexture;
        List<UIButton> lstBtn = attrList.m_lstUIButton;

        m_MatchPanel = lstGo[0];
        m_RewardPanel = lstGo[1];
        m_MatchBtn = lstGo[2];
        m_RewardBtn = lstGo[3];

        // Clears the buttons' own click lists so that tab switching runs only through the
        // UIEventListener handler below.
        m_MatchBtn.GetComponent<ProUIButton>().onClick.Clear();
        m_RewardBtn.GetComponent<ProUIButton>().onClick.Clear();

        UIEventListener.Get(m_MatchBtn).onClick = TabBtnOnClick;
        UIEventListener.Get(m_RewardBtn).onClick = TabBtnOnClick;

        lstBtn[0].onClick.Add(new EventDelegate(OnCloseBtnClick));

        m_ChiJiPointLabel = lstLable[0];
    }

    public override void Awake()
    {
        InitInspector();
        Start();
    }

    private void Start()
    {
        Init();

        UpdateChiJiPoint();
        // The cached value modulo 10 picks the tab; for example, 11 gives 1, the reward tab. A
        // negative remainder falls back to tab 0. Any other value matches no case and leaves both
        // panels hidden.
        int nTabIndex = UIManager.GetCacheUIInfo() % 10;
        if (nTabIndex < 0)
        {
            SwitchTab(0);
        }
        else
        {
            SwitchTab(nTabIndex);
        }
    }

    private void Init()
    {
        m_MatchPanel.SetActive(false);
        m_RewardPanel.SetActive(false);

        if (CheckAndAddComp<ChiJiMatchUI>(m_MatchPanel) == null)
        {
            CheckAndAddComp<ChiJiMatchUI>(m_MatchPanel);
        }
        if (CheckAndAddComp<ChijiRewardUI>(m_RewardPanel) == null)
        {
            CheckAndAddComp<ChijiRewardUI>(m_RewardPanel);
        }
    }

    //积分
    private void UpdateChiJiPoint()
    {
        int nPoint = GameManager.gameManager.PlayerDataPool.Money.GetMoney_ChiJiPoint();
        m_ChiJiPointLabel.text = nPoint.ToString();
    }

    private void SwitchTab(int nInfo)
    {
        switch (nInfo)
        {
            case 0:
                TabBtnOnClick(m_MatchBtn.gameObject);
                break;
            case 1:
                TabBtnOnClick(m_RewardBtn.gameObject);
                break;
        }
    }

    public void TabBtnOnClick(GameObject vGo)
    {
        SetAllPanelFalse();
        // Tabs are told apart by object identity. The index cached here is what Start reads back
        // the next time the window opens.
        if (vGo == m_MatchBtn.gameObject)
        {
            UIManager.AddCacheUIInfo(0);
            m_MatchPanel.SetActive(true);
        }
        else if (vGo == m_RewardBtn.gameObject)
        {
            UIManager.AddCacheUIInfo(1);
            m_RewardPanel.SetActive(true);
        }
    }

    private void SetAllPanelFalse()
    {
        m_MatchPanel.SetActive(false);
        m_RewardPanel.SetActive(false);
    }

    public void OnCloseBtnClick()
    {
        UIManager.CloseUI(439);
    }
}
