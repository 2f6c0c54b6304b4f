/*
 * Hosts the copy-scene entry panels. Awake attaches a panel logic component to each of the first
 * ten AttributeList objects and wires the eleventh as the close button. While the page is shown,
 * the InitCopySceneEnterPanel event calls SelectEnterPanel, which activates and initializes the
 * panel matching the given type with the activity row. Four entries share
 * HuanTianShenDianEnterPanelLogic on separate objects, so each keeps its own state. Dispose
 * removes both the page-event handlers and the panel-event handler.
 */
using System.Collections.Generic;
using UnityEngine;
using Games.GlobeDefine;
using Shark;
using Games;

public class CopySceneEnterControlLogic : ComponentBase
{
    private ExpEnterPanelLogic m_ExpPanel;
    private TaiGuJiTanEnterPanelLogic m_TaiGuJiTanPanel;
    private LiTianHuanJingEnterPanelLogic m_LiTianHuanJingPanel;
    private XueShiBaoKuEnterPanelLogic m_XueShiBaoKuPanel;
    private JuHunCopyScene m_JuHunPanel;
    private HuanTianShenDianEnterPanelLogic m_HuanTianShenDianPanel;
    private HuanTianShenDianEnterPanelLogic m_TongTianMiShiPanel;//通天迷室
    private HuanTianShenDianEnterPanelLogic m_GuDiMiJingPanel;//古地密境
    private MoneyCopySceneEnter m_MoneyCopyScenePanel;
    private LevelSealCopySceneEnterPanelLogic m_LevelSealPanel;
    private HuanTianShenDianEnterPanelLogic m_ShenWangYouLeChangPanel;//神王游乐场



    public override void Awake()
    {
        InitAttrbutes();
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ShowPage, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.HidePage, HandleOnDisable);
    }

    private void InitAttrbutes()
    {
        // Position in m_lstGameObj decides which logic is attached, so the prefab's list order
        // must match indices 0 to 10 here.
        List<GameObject> goArr = ((Component)rootTransform).GetComponent<AttributeList>().m_lstGameObj;
        m_ExpPanel = this.CheckAndAddComp<ExpEnterPanelLogic>(goArr[0]);
        m_TaiGuJiTanPanel = this.CheckAndAddComp<TaiGuJiTanEnterPanelLogic>(goArr[1]);
        m_LiTianHuanJingPanel = this.CheckAndAddComp<LiTianHuanJingEnterPanelLogic>(goArr[2]);
        m_XueShiBaoKuPanel = this.CheckAndAddComp<XueShiBaoKuEnterPanelLogic>(goArr[3]);
        m_JuHunPanel = this.CheckAndAddComp<JuHunCopyScene>(goArr[4]);
        m_HuanTianShenDianPanel = this.CheckAndAddComp<HuanTianShenDianEnterPanelLogic>(goArr[5]);
        m_TongTianMiShiPanel = this.CheckAndAddComp<HuanTianShenDianEnterPanelLogic>(goArr[6]);
        m_GuDiMiJingPanel = this.CheckAndAddComp<HuanTianShenDianEnterPanelLogic>(goArr[7]);
        m_MoneyCopyScenePanel = this.CheckAndAddComp<MoneyCopySceneEnter>(goArr[8]);
        m_ShenWangYouLeChangPanel= this.CheckAndAddComp<HuanTianShenDianEnterPanelLogic>(goArr[9]);
        // Index 10 is not a panel. It must carry a UIButton, which closes the whole UI.
        goArr[10].GetComponent<UIButton>().onClick.Add(new EventDelegate(CloseUIBtnOnClick));
    }

    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        // Panel requests are handled only while this page is shown.
        CEventManager.Instance.RegisterEvent<ECopySceneEnterType, Tab_ActivityBase>(EEventType.UI_CopySceneEnterUILogic_InitCopySceneEnterPanel, SelectEnterPanel);
    }
    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<ECopySceneEnterType, Tab_ActivityBase>(EEventType.UI_CopySceneEnterUILogic_InitCopySceneEnterPanel, SelectEnterPanel);
    }
    private void SelectEnterPanel(ECopySceneEnterType eType, Tab_ActivityBase vData)
    {
        // Only the matching panel is activated here, and the other panels' active state is left as
        // it is. An enum value with no case does nothing.
        switch (eType)
        {
            case ECopySceneEnterType.ECSET_ExpEnter:
                {
                    m_ExpPanel.rootObj.SetActive(true);
                    m_ExpPanel.InitEnterPanel(vData);
                    break;
                }
            case ECopySceneEnterType.ECSET_TaiGuJiTanEnter:
                {
                    m_TaiGuJiTanPanel.rootObj.SetActive(true);
                    m_TaiGuJiTanPanel.InitEnterPanel(vData);
                    break;
                }
            case ECopySceneEnterType.ECSET_LiTianHuanJingEnter:
                {
                    m_LiTianHuanJingPanel.rootObj.SetActive(true);
                    // The panel types whose InitEnterPanel takes a second argument are all passed
                    // false from here.
                    m_LiTianHuanJingPanel.InitEnterPanel(vData, false);
                    break;
                }
            case ECopySceneEnterType.ECSET_XueShiBaoKuEnter:
                {
                    m_XueShiBaoKuPanel.rootObj.SetActive(true);
                    m_XueShiBaoKuPanel.InitEnterPanel(vData);
                    break;
                }
            case ECopySceneEnterType.ECSET_JuHunChang:
                {
                    m_JuHunPanel.rootObj.SetActive(true);
                    m_JuHunPanel.InitEnterPanel(vData);
                    break;
                }
            case ECopySceneEnterType.ECSET_HuanTianShenDianEnter:
                {
                    m_HuanTianShenDianPanel.rootObj.SetActive(true);
                    m_HuanTianShenDianPanel.InitEnterPanel(vData, false);
                    break;
                }
            case ECopySceneEnterType.ECSET_TongTianMiShiEnter:
                {
                    m_TongTianMiShiPanel.rootObj.SetActive(true);
                    m_TongTianMiShiPanel.InitEnterPanel(vData, false);
                    break;
                }
            case ECopySceneEnterType.ECSET_GuDiMiJingEnter:
                {
                    m_GuDiMiJingPanel.rootObj.SetActive(true);
                    m_GuDiMiJingPanel.InitEnterPanel(vData, false);
                    break;
                }
            case ECopySceneEnterType.ECSET_FaBaoMiJingEnter:
                {
                    m_MoneyCopyScenePanel.rootObj.SetActive(true);
                    m_MoneyCopyScenePanel.InitEnterPanel(vData, false);
                    break;
                }
            case ECopySceneEnterType.ECSET_ShenWangYouLeChangEnter:
                {
                    m_ShenWangYouLeChangPanel.rootObj.SetActive(true);
                    m_ShenWangYouLeChangPanel.InitEnterPanel(vData, false);
                    break;
                }
        }
    }
    /// <summary>
    /// Plays a sound and closes this UI by its numeric ID.
    /// </summary>
    public void CloseUIBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        UIManager.CloseUI(314, true);
    }
    public override void Dispose()
    {
        // Runs the hide handler for this page first, so the panel-event registration is also
        // removed.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ShowPage, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.HidePage, HandleOnDisable);
    }
}
