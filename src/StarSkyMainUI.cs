/*
 * Hosts three sub-panels behind tab buttons and shows one at a time. Awake attaches the panel
 * components, shows the first panel and sets each tab's red-dot marker once from the player's star
 * sky data. The number that selects a panel comes from the clicked button's object name. Dispose
 * removes the help-button handler and clears the references.
 */
using UnityEngine;
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Item;
using Shark;
using ixlavo.hotfix;

public class StarSkyMainUI :ComponentBase
{
    public StarSkyWu m_WuPanel = null;
    public StarSkyYang m_YangPanel = null;
    public StarSkyYin m_YinPanel = null;


    public GameObject m_WuBtn = null;
    public GameObject m_YangBtn = null;
    public GameObject m_YinBtn = null;
    public override void Awake()
    {
      	Init();

        ShowPanel(0);

        UpdateRedPoint();
    }

    public override void Dispose()
    {
        var temp = rootTransform.GetComponent<AttributeList>();
        Utils.RemoveButtonOnClickEnvent(temp.m_lstUIButton[0]);
        m_WuPanel = null;
        m_YangPanel = null;
        m_YinPanel = null;
        m_WuBtn = null;
        m_YangBtn = null;
        m_YinBtn = null;
    }
    private void Init()
    {
        var temp = GetAttrList();
        var TempList = temp.m_lstGameObj;
        // The attribute list order is panels at indexes 0 (Wu), 1 (Yin) and 2 (Yang), then their
        // tab buttons at 3, 4 and 5 in the same order.
        m_WuPanel = this.CheckAndAddComp<StarSkyWu>(TempList[0]);
        m_YinPanel = this.CheckAndAddComp<StarSkyYin>(TempList[1]);
        m_YangPanel = this.CheckAndAddComp<StarSkyYang>(TempList[2]);

        for (int i = 0; i < 3; i++)
        {
            // One shared handler serves all three tabs. It tells them apart by the button object's
            // name.
            UIEventListener.Get(TempList[i + 3]).onClick = OnTabBtnClick;
        }
        m_WuBtn = TempList[3];
        m_YinBtn = TempList[4];
        m_YangBtn = TempList[5];
        temp.m_lstUIButton[0].onClick.Add(new EventDelegate(OnHelpBtnClick));
    }

    void OnTabBtnClick(GameObject go)
    {
        UIButton m_ClickBtn = go.GetComponent<UIButton>();
        if (m_ClickBtn == null)
        {
            return;
        }
        int tabIndex;
        // The tab index is parsed from the button's name, so the names must be 0, 1 and 2 to match
        // the cases in ShowPanel.
        if (!int.TryParse(go.name, out tabIndex))
        {
            return;
        }
        m_WuBtn.GetComponent<UIButton>().isEnabled = true;
        m_YinBtn.GetComponent<UIButton>().isEnabled = true;
        m_YangBtn.GetComponent<UIButton>().isEnabled = true;
        // All tabs are re-enabled, then the clicked one is disabled, so it stands out as the
        // current tab.
        m_ClickBtn.isEnabled = false;
        ShowPanel(tabIndex);
    }

    void ShowPanel(int info)
    {
        // Values other than 0, 1 or 2 change no panel, but the button states have already been
        // updated by then.
        switch (info)
        {
            case 0:
                {
                    m_WuPanel.SetRootObjActive(true);
                    m_YinPanel.SetRootObjActive(false);
                    m_YangPanel.SetRootObjActive(false);
                }
                break;
            case 1:
                {
                    m_WuPanel.SetRootObjActive(false);
                    m_YinPanel.SetRootObjActive(true);
                    m_YangPanel.SetRootObjActive(false);
                }
                break;
            case 2:
                {
                    m_WuPanel.SetRootObjActive(false);
                    m_YinPanel.SetRootObjActive(false);
                    m_YangPanel.SetRootObjActive(true);
                }
                break;
        }
    }

    void UpdateRedPoint()
    {
        // Red dots are set only in Awake. They are not refreshed while the panel stays open.
        m_WuBtn.transform.Find("Red").gameObject.SetActive(GameManager.gameManager.PlayerDataPool.StarSkyData.WuRedPoint());
        m_YangBtn.transform.Find("Red").gameObject.SetActive(GameManager.gameManager.PlayerDataPool.StarSkyData.YangRedPoint());
        m_YinBtn.transform.Find("Red").gameObject.SetActive(GameManager.gameManager.PlayerDataPool.StarSkyData.YinRedPoint());
    }

    void OnHelpBtnClick()
    {
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{14312}"), StrDictionary.GetClientDictionaryString("#{14311}"), NGUIText.Alignment.Left);
    }
}
