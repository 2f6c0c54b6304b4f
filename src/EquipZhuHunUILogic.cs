/*
 * Drives a panel that lists equipment on the left and, for the chosen item, shows two upgrade
 * tracks side by side: ShenBing level on the left and BaoShi level on the right, each capped at
 * 15. It then sends an upgrade request for the selected track. Awake binds widgets by index and
 * subscribes to the InitFinish and CloseEvent broadcasts. HandleOnEnable resets state, subscribes
 * to the item events, rebuilds the list and clicks its first row. The UpdateZhuHunInfo handler
 * stores the item in m_EquipItem, which every cost and attribute refresh reads. m_SelectIndex and
 * m_bSuccess are shared by GetZhuHunId, the refresh methods and the request.
 */
using UnityEngine;
using System;
using Shark;
using System.Collections.Generic;
using Games.Item;
using ixlavo.hotfix;
/// <summary>
/// Lifecycle runs through Awake and Dispose, overridden from ComponentBase; there is no
/// MonoBehaviour callback here.
/// </summary>
public class EquipZhuHunUILogic : ComponentBase
{
    private UIScrollView m_LeftScrollView;
    private UIGrid m_LeftGrid;
    private GameObject m_OpenPanel;
    private GameObject m_NoOpenPanel;
    private UIItemCtrl m_SelectEquip;
    private UIItemCtrl m_LeftCostItem;
    private UISprite m_LeftCostBg;
    private UIItemCtrl m_RightCostItem;
    private UISprite m_RightCostBg;
    private GameObject m_LeftSelectBg;
    private UILabel m_LeftAttrName;
    private UILabel m_LeftAttrValue;
    private GameObject m_LeftArrow;
    private UILabel m_LeftAddValue;
    private GameObject m_LeftRateTitle;
    private UILabel m_LeftRate;
    private UILabel m_LeftHelpTitle;
    private UILabel m_LeftFullLevel;
    private GameObject m_LeftDuiHao;
    private UILabel m_LeftLevel;
    private UISprite m_LeftDuiBg;
    private GameObject m_LeftEffectRoot;
    private GameObject m_RightSelectBg;
    private UILabel m_RightAttrName;
    private UILabel m_RightAttrValue;
    private GameObject m_RightArrow;
    private UILabel m_RightAddValue;
    private GameObject m_RightRateTitle;
    private UILabel m_RightRate;
    private UILabel m_RightHelpTitle;
    private UILabel m_RightFullLevel;
    private GameObject m_RightDuiHao;
    private UILabel m_RightLevel;
    private UISprite m_RightDuiBg;
    private GameObject m_RightEffectRoot;
    private GameObject m_SuccessDuiHao;
    private UILabel m_CostLabel;
    /// <summary>
    /// 0 selects the left (ShenBing) track and 1 the right (BaoShi) track. It is passed as nIndex
    /// to GetZhuHunId and ItemTool.GetZhuHunType. It stays -1 only until HandleOnEnable sets it to
    /// 0.
    /// </summary>
    private int m_SelectIndex = -1;
    private GameObject m_EffectRoot;
    private GameObject m_GoldRoot;
    private GameObject m_GoldItem;
    /// <summary>
    /// Toggled by SuccessBtnOnClick. While true, both rate labels read 100.0%, ZhuHunBtnOnClick
    /// checks the money cost, and the request is sent with Succeed set.
    /// </summary>
    private bool m_bSuccess;
    /// <summary>
    /// Set by UpdateZhuHun and OnZhuHunLevelUp and cleared on disable. The refresh methods and
    /// GetZhuHunId dereference it, so they need an item to be set first.
    /// </summary>
    private CItem m_EquipItem = null;

    /// <summary>
    /// Binding is purely positional: m_lstGameObj indices 0 to 40 and m_lstUIButton indices 0 to 4
    /// must match the prefab's list order. Reordering either list silently rebinds the wrong
    /// widgets. Entry 40 is shared as the quality effect of all three item controls.
    /// </summary>
    private void InitInspector()
    {
        AttributeList attr = rootObj.GetComponent<AttributeList>();
        var list = attr.m_lstGameObj;
        m_LeftScrollView = list[0].GetComponent<UIScrollView>();
        m_LeftGrid = list[1].GetComponent<UIGrid>();
        m_OpenPanel = list[2];
        m_NoOpenPanel = list[3];
        m_SelectEquip = this.CheckAndAddComp<UIItemCtrl>(list[4], true);
        m_SelectEquip.SetQualityEffect(list[40]);
        m_LeftCostItem = this.CheckAndAddComp<UIItemCtrl>(list[5], true);
        m_LeftCostItem.SetQualityEffect(list[40]);
        // The cost icon's own button runs its BtnOnClick. ZhuHunBtnOnClick calls the same handler
        // when materials are short.
        m_LeftCostItem.rootTransform.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_LeftCostItem.BtnOnClick));
        m_LeftCostBg = list[6].GetComponent<UISprite>();
        m_RightCostItem = this.CheckAndAddComp<UIItemCtrl>(list[7], true);
        m_RightCostItem.SetQualityEffect(list[40]);
        m_RightCostItem.rootTransform.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_RightCostItem.BtnOnClick));
        m_RightCostBg = list[8].GetComponent<UISprite>();

        m_LeftSelectBg = list[9];
        m_LeftAttrName = list[10].GetComponent<UILabel>();
        m_LeftAttrValue = list[11].GetComponent<UILabel>();
        m_LeftArrow = list[12];
        m_LeftAddValue = list[13].GetComponent<UILabel>();
        m_LeftRateTitle = list[14];
        m_LeftRate = list[15].GetComponent<UILabel>();
        m_LeftHelpTitle = list[16].GetComponent<UILabel>();
        m_LeftFullLevel = list[17].GetComponent<UILabel>();
        m_LeftDuiHao = list[18];
        m_LeftLevel = list[19].GetComponent<UILabel>();
        m_LeftDuiBg = list[20].GetComponent<UISprite>();
        m_LeftEffectRoot = list[21];

        m_RightSelectBg = list[22];
        m_RightAttrName = list[23].GetComponent<UILabel>();
        m_RightAttrValue = list[24].GetComponent<UILabel>();
        m_RightArrow = list[25];
        m_RightAddValue = list[26].GetComponent<UILabel>();
        m_RightRateTitle = list[27];
        m_RightRate = list[28].GetComponent<UILabel>();
        m_RightHelpTitle = list[29].GetComponent<UILabel>();
        m_RightFullLevel = list[30].GetComponent<UILabel>();
        m_RightDuiHao = list[31];
        m_RightLevel = list[32].GetComponent<UILabel>();
        m_RightDuiBg = list[33].GetComponent<UISprite>();
        m_RightEffectRoot = list[34];

        m_SuccessDuiHao = list[35];
        m_CostLabel = list[36].GetComponent<UILabel>();
        m_EffectRoot = list[37];

        m_GoldRoot = list[38];
        m_GoldItem = list[39];

        Utils.RegistButtonOnClickEnvent(attr.m_lstUIButton[0], LeftBtnOnClick);
        Utils.RegistButtonOnClickEnvent(attr.m_lstUIButton[1], RightBtnOnClick);
        Utils.RegistButtonOnClickEnvent(attr.m_lstUIButton[2], ZhuHunBtnOnClick);
        Utils.RegistButtonOnClickEnvent(attr.m_lstUIButton[3], HelpBtnOnClick);
        Utils.RegistButtonOnClickEnvent(attr.m_lstUIButton[4], SuccessBtnOnClick);
    }

    /// <summary>
    /// Widgets must be bound before HandleOnEnable runs. That call passes its own root name, so the
    /// name check succeeds and the panel is filled once during Awake; later InitFinish and
    /// CloseEvent broadcasts then drive it.
    /// </summary>
    public override void Awake()
    {
        InitInspector();

        HandleOnEnable(rootObj.name);
        // This Start is private and runs only because Awake calls it, right after the first fill.
        this.Start();
        CEventManager.Instance.RegisterEvent<string>(EEventType.InitFinish, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.CloseEvent, HandleOnDisable);
    }

    private void Start()
    {
        // Instantiates the m_GoldItem template under m_GoldRoot. It then initialises the first
        // UIMoneyOpt found beneath the root with MT_BAttack, the money type this panel displays.
        NGUITools.AddChild(m_GoldRoot, m_GoldItem,true);
        m_GoldRoot.transform.GetComponentInChildren<UIMoneyOpt>().InitBtn(MONEYTYPE.MT_BAttack);
    }

    /// <summary>
    /// The string events are broadcast with a panel name, so every handler filters on its own root
    /// name. On a match it resets the toggle and the track to 0, then subscribes the three item
    /// events that HandleOnDisable removes.
    /// </summary>
    private void HandleOnEnable(string str)
    {


        if (!IsEqualObjName(str))
        {
            return;
        }
        m_bSuccess = false;
        m_SelectIndex = 0;
        CEventManager.Instance.RegisterEvent(EEventType.UpdateEquipInfo, SetSelectAllFalse);
        CEventManager.Instance.RegisterEvent<CItem>(EEventType.UpdateZhuHunInfo, UpdateZhuHun);
        CEventManager.Instance.RegisterEvent<CItem>(EEventType.UpdateZhuHunLevelUp, OnZhuHunLevelUp);
        // The list must be built before OnFirstClick, which reads grid child 0.
        UpdateEquipList();
        // Hides the checkmark to match the m_bSuccess value reset above.
        UpdateSuccessState();
        OnFirstClick();
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        m_EquipItem = null;
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateEquipInfo, SetSelectAllFalse);
        CEventManager.Instance.UnRegisterEvent<CItem>(EEventType.UpdateZhuHunInfo, UpdateZhuHun);
        CEventManager.Instance.UnRegisterEvent<CItem>(EEventType.UpdateZhuHunLevelUp, OnZhuHunLevelUp);
    }

    /// <summary>
    /// Simulates a click on the first grid row if that row is active, then re-applies the current
    /// track highlight. Right after HandleOnEnable the index is 0, so the left track is chosen. If
    /// the row has no EquipZhuHunItem component, it returns before any track is highlighted.
    /// </summary>
    private void OnFirstClick()
    {
        GameObject obj = m_LeftGrid.transform.GetChild(0).gameObject;
        EquipZhuHunItem item = (EquipZhuHunItem)ComponetFactory.Inst.GetComponent(obj, typeof(EquipZhuHunItem).Name);
        if (item == null)
        {
            return;
        }
        if (obj.activeSelf)
        {
            item.ItemBtnOnClick();
        }
        if (m_SelectIndex == 0)
        {
            LeftBtnOnClick();
        }
        else
        {
            RightBtnOnClick();
        }
    }

    /// <summary>
    /// Rebuilds the rows in three groups, keeping ItemTool's order inside each group. JieLvl below
    /// 7 counts as not open, the same threshold UpdateZhuHun and ZhuHunBtnOnClick use. Full
    /// requires both levels at 15. Example: JieLvl 8 with ShenBing 15 and BaoShi 12 goes to the
    /// middle group.
    /// </summary>
    private void UpdateLeftList()
    {
        List<CItem> equipList = ItemTool.GetZhuHunEquipList();

        List<CItem> newEquipList = new List<CItem>();   //重排序后的装备列表，满级处于未满级后，未开通处于满级后
        List<CItem> MiddleLevelEquipList = new List<CItem>();   //除去未开通和满级后的装备列表

        List<CItem> MaxLevelEquipList = new List<CItem>();      //满级装备列表

        List<CItem> NoOpenEquipList = new List<CItem>();        //未开通装备列表

        for (int i = 0; i < equipList.Count; i++)
        {
            var item = equipList[i];
            if (item.GetEquipAttrTab.JieLvl < 7)            //未开通
            {
                NoOpenEquipList.Add(item);
                continue;
            }
            if (item.ShenBingLevel == 15 && item.BaoShiLevel == 15)     //满级
            {
                MaxLevelEquipList.Add(item);
                continue;
            }
            MiddleLevelEquipList.Add(item);
        }

        newEquipList.AddRange(MiddleLevelEquipList);
        newEquipList.AddRange(MaxLevelEquipList);
        newEquipList.AddRange(NoOpenEquipList);

        // Grid children are reused, never created. Items beyond the child count get no row, and
        // rows beyond the item count are hidden. An empty list leaves the grid exactly as it was.
        if (newEquipList != null && newEquipList.Count > 0)
        {
            for (int i = 0; i < m_LeftGrid.transform.childCount; i++)
            {
                Transform trans = m_LeftGrid.transform.GetChild(i);
                // Makes sure the component exists before the factory lookup below casts and uses
                // it.
                CheckAndAddComp(trans.gameObject, typeof(EquipZhuHunItem));
                if (i < newEquipList.Count)
                {
                    trans.gameObject.SetActive(true);
                    EquipZhuHunItem item = (EquipZhuHunItem)ComponetFactory.Inst.GetComponent(trans.gameObject, typeof(EquipZhuHunItem).Name);
                    item.InitItem(newEquipList[i]);

                }
                else
                {
                    trans.gameObject.SetActive(false);
                }
            }
        }
    }

    private void UpdateEquipList()
    {
        UpdateLeftList();
        // Runs after rows change visibility, so layout and scroll position reflect only the active
        // rows.
        m_LeftGrid.Reposition();
        m_LeftScrollView.ResetPosition();
    }

    /// <summary>
    /// Runs on UpdateEquipInfo and clears the selection state of every visible row. Inactive rows
    /// are skipped.
    /// </summary>
    private void SetSelectAllFalse()
    {
        for (int i = 0; i < m_LeftGrid.transform.childCount; i++)
        {
            GameObject obj = m_LeftGrid.transform.GetChild(i).gameObject;
            EquipZhuHunItem item = (EquipZhuHunItem)ComponetFactory.Inst.GetComponent(obj, typeof(EquipZhuHunItem).Name);

            if (obj.activeSelf)
            {
                item.SetSelectFalse();
            }
        }
    }

    /// <summary>
    /// m_EquipItem still holds the pre-upgrade item, so its level on the selected track is compared
    /// with the new item's level. Example: ShenBing 6 becoming 7 plays three effects, on
    /// m_EffectRoot, the level label and the track's effect root. An equal level plays a single
    /// effect on m_EffectRoot instead.
    /// </summary>
    private void OnZhuHunLevelUp(CItem vEquip)
    {
        //神兵升级
        if (m_SelectIndex == 0)
        {
            if (m_EquipItem.ShenBingLevel < vEquip.ShenBingLevel)
            {
                EffectManager.Instance.CreateEffect("UIEffect/BG_ui_zhuhun_chenggong_01", m_EffectRoot, 0, "BG_ui_zhuhun_chenggong_01", 5000);
                EffectManager.Instance.CreateEffect("UIEffect/BG_ui_zhuhun_01", m_LeftLevel.gameObject, 0, "BG_FirstEffect", 1000);
                EffectManager.Instance.CreateEffect("UIEffect/BG_UI_SB_shuxingtisheng_01", m_LeftEffectRoot, 0, "BG_UI_SB_shuxingtisheng_01", 2000);
            }
            else
            {
                EffectManager.Instance.CreateEffect("UIEffect/BG_ui_zhuhun_shibai_01", m_EffectRoot, 0, "BG_ui_zhuhun_shibai_01", 5000);
            }
        }
        //宝石升级
        else
        {
            if (m_EquipItem.BaoShiLevel < vEquip.BaoShiLevel)
            {
                EffectManager.Instance.CreateEffect("UIEffect/BG_ui_zhuhun_chenggong_02", m_EffectRoot, 0, "BG_ui_zhuhun_chenggong_02", 5000);
                EffectManager.Instance.CreateEffect("UIEffect/BG_ui_zhuhun_01", m_RightLevel.gameObject, 0, "BG_FirstEffect", 1000);
                EffectManager.Instance.CreateEffect("UIEffect/BG_UI_SB_shuxingtisheng_01", m_RightEffectRoot, 0, "BG_UI_SB_shuxingtisheng_01", 2000);
            }
            else
            {
               EffectManager.Instance.CreateEffect("UIEffect/BG_ui_zhuhun_shibai_02", m_EffectRoot, 0, "BG_ui_zhuhun_shibai_02", 5000);
            }
        }
        
        // The replacement must come after the comparison above, or the old and new levels would
        // always be equal.
        m_EquipItem = vEquip;
        UpdateLeftItem(vEquip);
        UpdateOpenPanel();
    }

    /// <summary>
    /// UpdateLeftList re-sorts and re-inits every row, which can move the upgraded item to another
    /// group. This loop then re-inits the row whose EquipGuid matches vItem and stops at the first
    /// match. If nothing matches, nothing else happens.
    /// </summary>
    private void UpdateLeftItem(CItem vItem)
    {
        UpdateLeftList();

        for (int i = 0; i < m_LeftGrid.transform.childCount; i++)
        {
            var item = m_LeftGrid.transform.GetChild(i).gameObject;
            if (item.activeSelf)
            {
                var script = (EquipZhuHunItem)ComponetFactory.Inst.GetComponent(item, typeof(EquipZhuHunItem).Name);
                if (script.EquipGuid == vItem.ItemGuid)
                {
                    script.InitItem(vItem);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// The item is stored even when it is not open, so ZhuHunBtnOnClick can reach its JieLvl tip.
    /// The open panel is refreshed only at JieLvl 7 or above.
    /// </summary>
    private void UpdateZhuHun(CItem vEquip)
    {
        m_EquipItem = vEquip;
        if (vEquip.GetEquipAttrTab.JieLvl < 7)
        {
            UpdateNoOpenPanel();
            return;
        }

        UpdateOpenPanel();
    }

    private void UpdateSuccessState()
    {
        m_SuccessDuiHao.SetActive(m_bSuccess);
    }

    /// <summary>
    /// Shows the open panel and refreshes both tracks plus the money label. All of these read
    /// m_EquipItem set just before.
    /// </summary>
    private void UpdateOpenPanel()
    {
        m_OpenPanel.SetActive(true);
        m_NoOpenPanel.SetActive(false);
        m_SelectEquip.ChangeItem(m_EquipItem);
        UpdateShenBingCost();
        UpdateShengBing();
        UpdateBaoShiCost();
        UpdateBaoShi();
        UpdateSuccessCost();
    }

    private void UpdateNoOpenPanel()
    {
        m_OpenPanel.SetActive(false);
        m_NoOpenPanel.SetActive(true);
    }

    /// <summary>
    /// Uses the current level's table row for the selected track. If the row is missing, the label
    /// keeps its previous text.
    /// </summary>
    private void UpdateSuccessCost()
    {
        int nId = GetZhuHunId(m_SelectIndex);
        Tab_EquipZhuHun tab = DataInstance<Tab_EquipZhuHun>.Instance.GetDataById(nId);
        if (tab != null)
        {
            m_CostLabel.text = StrDictionary.GetSimpleString(1662445) + tab.MoneyCost.ToString() + StrDictionary.GetSimpleString(1662446);
        }
    }

    //获得消耗的语言底
    private string GetCostBg(int nLevel)
    {
        if (nLevel >= 0 && nLevel <= 4)
        {
            return "zhuhun_05";
        }
        else if (nLevel >= 5 && nLevel <= 10)
        {
            return "zhuhun_06";
        }
        else if (nLevel >= 11 && nLevel <= 15)
        {
            return "zhuhun_07";
        }
        return string.Empty;
    }

    //获得注魂ID
    public int GetZhuHunId(int nIndex)
    {
        int nId = -1;
        int nType = ItemTool.GetZhuHunType(m_EquipItem, nIndex);
        if (nType != -1)
        {
            if (nType <= 2)
            {
                nId = nType * 1000 + m_EquipItem.ShenBingLevel;
            }
            else
            {
                nId = nType * 1000 + m_EquipItem.BaoShiLevel;
            }
        }

        return nId;
    }

    /// <summary>
    /// Shows the left track's material need using a throwaway CItem that carries only the item id.
    /// The count reads have/need, with NGUI colour markup when short. Example: have 3, need 5 gives
    /// "[ff0a0a]3[-]/5". With no table row, only the background changes and the level label is left
    /// as it was.
    /// </summary>
    private void UpdateShenBingCost()
    {
        m_LeftCostBg.spriteName = GetCostBg(m_EquipItem.ShenBingLevel);
        int nId = GetZhuHunId(0);
        Tab_EquipZhuHun tab = DataInstance<Tab_EquipZhuHun>.Instance.GetDataById(nId);
        if (tab == null)
        {
            return;
        }

        CItem item = new CItem();
        item.ItemId = tab.ItemId;
        item.ItemShowGetPath = true;
        m_LeftCostItem.ChangeItem(item);
        int nHaveCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tab.ItemId);
        int nNeedCount = tab.ItemCount;
        string strCount = "";
        if (nHaveCount >= nNeedCount)
        {
            strCount = nHaveCount.ToString() + "/" + nNeedCount.ToString();
        }
        else
        {
            strCount = "[ff0a0a]" + nHaveCount + "[-]/" + nNeedCount;
        }
        m_LeftCostItem.SetCountLabel(strCount);
        m_LeftCostItem.m_ShowGetPath = true;
        m_LeftCostItem.SetShowGetWay(true);

        // At max level the icon stays visible but the count text is blanked.
        if (m_EquipItem.ShenBingLevel >= 15)
        {
            m_LeftCostItem.SetCountLabel("");
        }
        m_LeftLevel.text = StrDictionary.GetSimpleString(1662447) + m_EquipItem.ShenBingLevel;
    }

    /// <summary>
    /// Fills the left attribute block. At max level the progression widgets are hidden and only the
    /// current value shows, computed with integer division, so 1250 shows "12%". Otherwise the
    /// values come from rows nId and nId+1 in hundredths of a percent, so 1250 shows "12.5%".
    /// </summary>
    private void UpdateShengBing()
    {
        int nId = GetZhuHunId(0);
        Tab_EquipZhuHun tab = DataInstance<Tab_EquipZhuHun>.Instance.GetDataById(nId);
        int nType = ItemTool.GetZhuHunType(m_EquipItem, 0);
        if (nType == 1)
        {
            m_LeftAttrName.text = StrDictionary.GetSimpleString(1662448);
        }
        else if (nType == 2)
        {
            m_LeftAttrName.text = StrDictionary.GetSimpleString(1662449);
        }

        if (m_EquipItem.ShenBingLevel >= 15)  //满级
        {
            m_LeftFullLevel.gameObject.SetActive(true);
            m_LeftHelpTitle.gameObject.SetActive(false);
            m_LeftAttrValue.gameObject.SetActive(false);
            m_LeftArrow.SetActive(false);
            m_LeftRateTitle.SetActive(false);
            m_LeftRate.gameObject.SetActive(false);
            m_LeftAddValue.text = (tab.AttrValue / 100).ToString() + "%";
            return;
        }
        m_LeftFullLevel.gameObject.SetActive(false);
        m_LeftHelpTitle.gameObject.SetActive(true);
        m_LeftAttrValue.gameObject.SetActive(true);
        m_LeftArrow.SetActive(true);
        m_LeftRateTitle.SetActive(true);
        m_LeftRate.gameObject.SetActive(true);
        // The row after nId is the next level's. If it is missing, the widgets stay visible with
        // their old texts.
        Tab_EquipZhuHun tabNext = DataInstance<Tab_EquipZhuHun>.Instance.GetDataById(nId + 1);

        if (tabNext == null)
        {
            return;
        }
        m_LeftAttrValue.text = (tab.AttrValue / 100f).ToString("f1") + "%";
        m_LeftAddValue.text = (tabNext.AttrValue / 100f).ToString("f1") + "%";
        // ClientLevelUpRate is also in hundredths, so 7550 shows "75.5%". The success toggle
        // overrides it with a fixed 100.0%.
        if (m_bSuccess)
        {
            m_LeftRate.text = "100.0%";
        }
        else
        {
            m_LeftRate.text = (tab.ClientLevelUpRate / 100f).ToString("f1") + "%";
        }

        // When FailLevel equals the current level, one fixed string is shown. Otherwise FailLevel
        // is inserted between two dictionary strings.
        if(tab.FailLevel == m_EquipItem.ShenBingLevel)
        {
            m_LeftHelpTitle.text = StrDictionary.GetSimpleString(1662450);
        }
        else
        {
            m_LeftHelpTitle.text = StrDictionary.GetSimpleString(1662451) + tab.FailLevel + StrDictionary.GetSimpleString(1662452);
        }
    }

    /// <summary>
    /// Mirrors UpdateShenBingCost for index 1, using BaoShiLevel and the right-hand widgets.
    /// </summary>
    private void UpdateBaoShiCost()
    {
        m_RightCostBg.spriteName = GetCostBg(m_EquipItem.BaoShiLevel);
        int nId = GetZhuHunId(1);
        Tab_EquipZhuHun tab = DataInstance<Tab_EquipZhuHun>.Instance.GetDataById(nId);
        if (tab == null)
        {
            return;
        }

        CItem item = new CItem();
        item.ItemId = tab.ItemId;
        item.ItemShowGetPath = true;
        m_RightCostItem.ChangeItem(item);
        int nHaveCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tab.ItemId);
        int nNeedCount = tab.ItemCount;
        string strCount = "";
        if (nHaveCount >= nNeedCount)
        {
            strCount = nHaveCount.ToString() + "/" + nNeedCount.ToString();
        }
        else
        {
            strCount = "[ff0a0a]" + nHaveCount + "[-]/" + nNeedCount;
        }

        m_RightCostItem.SetCountLabel(strCount);
        m_RightCostItem.m_ShowGetPath = true;
        m_RightCostItem.SetShowGetWay(true);

        if (m_EquipItem.BaoShiLevel >= 15)
        {
            m_RightCostItem.SetCountLabel("");
        }

        m_RightLevel.text = StrDictionary.GetSimpleString(1662453) + m_EquipItem.BaoShiLevel;
    }

    /// <summary>
    /// Mirrors UpdateShengBing for index 1, where the attribute name comes from types 3 and 4
    /// instead of 1 and 2.
    /// </summary>
    private void UpdateBaoShi()
    {
        int nId = GetZhuHunId(1);
        Tab_EquipZhuHun tab = DataInstance<Tab_EquipZhuHun>.Instance.GetDataById(nId);
        int nType = ItemTool.GetZhuHunType(m_EquipItem, 1);
        if (nType == 3)
        {
            m_RightAttrName.text = StrDictionary.GetSimpleString(1662454);
        }
        else if (nType == 4)
        {
            m_RightAttrName.text = StrDictionary.GetSimpleString(1662455);
        }

        if (m_EquipItem.BaoShiLevel >= 15)  //满级
        {
            m_RightFullLevel.gameObject.SetActive(true);
            m_RightHelpTitle.gameObject.SetActive(false);
            m_RightAttrValue.gameObject.SetActive(false);
            m_RightArrow.SetActive(false);
            m_RightRateTitle.SetActive(false);
            m_RightRate.gameObject.SetActive(false);
            m_RightAddValue.text = (tab.AttrValue / 100).ToString() + "%";
            return;
        }
        m_RightFullLevel.gameObject.SetActive(false);
        m_RightHelpTitle.gameObject.SetActive(true);
        m_RightAttrValue.gameObject.SetActive(true);
        m_RightArrow.SetActive(true);
        m_RightRateTitle.SetActive(true);
        m_RightRate.gameObject.SetActive(true);
        Tab_EquipZhuHun tabNext = DataInstance<Tab_EquipZhuHun>.Instance.GetDataById(nId + 1);

        if (tabNext == null)
        {
            return;
        }
        m_RightAttrValue.text = (tab.AttrValue / 100f).ToString("f1") + "%";
        m_RightAddValue.text = (tabNext.AttrValue / 100f).ToString("f1") + "%";
        if (m_bSuccess)
        {
            m_RightRate.text = "100.0%";
        }
        else
        {
            m_RightRate.text = (tab.ClientLevelUpRate / 100f).ToString("f1") + "%";
        }

        if (tab.FailLevel == m_EquipItem.BaoShiLevel)
        {
            m_RightHelpTitle.text = StrDictionary.GetSimpleString(1662450);
        }
        else
        {
            m_RightHelpTitle.text = StrDictionary.GetSimpleString(1662451) + tab.FailLevel + StrDictionary.GetSimpleString(1662452);
        }
    }

    /// <summary>
    /// Checks run in a fixed order: item set, JieLvl, max level on the selected track, table row,
    /// money (only while the success toggle is on), then materials. Only after all pass is the
    /// request sent. Nothing local changes here; the panel refreshes only through the subscribed
    /// item events.
    /// </summary>
    public void ZhuHunBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        if (m_EquipItem == null)
        {
            return;
        }

        if (m_EquipItem.GetEquipAttrTab.JieLvl < 7)
        {
            MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662456));
            return;
        }

        //满级
        if (m_SelectIndex == 0)
        {
            if (m_EquipItem.ShenBingLevel >= 15)
            {
                MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662457));
                return;
            }
        }
        else
        {
            if (m_EquipItem.BaoShiLevel >= 15)
            {
                MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662457));
                return;
            }
        }

        int nId = GetZhuHunId(m_SelectIndex);
        Tab_EquipZhuHun tab = DataInstance<Tab_EquipZhuHun>.Instance.GetDataById(nId);
        if (tab == null)
        {
            return;
        }

		if(m_bSuccess)
		{
			// MoneyType from the table is cast to MONEYTYPE. If the player cannot pay MoneyCost,
			// the exchange UI opens instead.
			if(!GameManager.gameManager.PlayerDataPool.Money.CanDelMoney((MONEYTYPE)tab.MoneyType, tab.MoneyCost))
			{
				UIManager.ShowUI(UIInfo.MoneyExhange);
				return;
			}
		}

        int nHaveCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tab.ItemId);
        int nNeedCount = tab.ItemCount;
        if (nHaveCount < nNeedCount)
        {
            // A material shortage triggers the selected side's cost item click, the same action as
            // tapping that icon.
            if (m_SelectIndex == 0)
            {
                m_LeftCostItem.BtnOnClick();
            }
            else
            {
                m_RightCostItem.BtnOnClick();
            }
            return;
        }
        // The request carries the equipment guid, the type derived from the same index used for
        // validation, and the success flag.
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_EquipZhuHun_Ask msg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_EquipZhuHun_Ask();
        msg.EquipGuid = m_EquipItem.ItemGuid;
        msg.Type = ItemTool.GetZhuHunType(m_EquipItem, m_SelectIndex);
        msg.Succeed = m_bSuccess;
        Shark.NetworkSystem.Instance.SendMessage(msg);
    }

    /// <summary>
    /// Flips the toggle and updates the checkmark. It reruns both attribute blocks so their rate
    /// labels switch between 100.0% and the table rate; the cost blocks are not rerun.
    /// </summary>
    public void SuccessBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        if (m_bSuccess)
        {
            m_bSuccess = false;
        }
        else
        {
            m_bSuccess = true;
        }


        m_SuccessDuiHao.SetActive(m_bSuccess);

        UpdateShengBing();
        UpdateBaoShi();
    }

    /// <summary>
    /// Selects the left track and swaps the highlight sprites. It refreshes only the money label,
    /// since both tracks' attributes are always shown together.
    /// </summary>
    public void LeftBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        m_SelectIndex = 0;
        if (m_RightSelectBg.activeSelf)
        {
            m_RightSelectBg.SetActive(false);
            m_RightDuiHao.SetActive(false);
            m_RightDuiBg.spriteName = "zhuhun_03";
        }
        m_LeftSelectBg.SetActive(true);
        m_LeftDuiHao.SetActive(true);
        m_LeftDuiBg.spriteName = "zhuhun_04";
        UpdateSuccessCost();
    }

    /// <summary>
    /// Mirror of LeftBtnOnClick, selecting index 1 and highlighting the right side.
    /// </summary>
    public void RightBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        m_SelectIndex = 1;
        if (m_LeftSelectBg.activeSelf)
        {
            m_LeftSelectBg.SetActive(false);
            m_LeftDuiHao.SetActive(false);
            m_LeftDuiBg.spriteName = "zhuhun_03";
        }
        m_RightSelectBg.SetActive(true);
        m_RightDuiHao.SetActive(true);
        m_RightDuiBg.spriteName = "zhuhun_04";
        UpdateSuccessCost();
    }

    /// <summary>
    /// The title and body both come from client dictionary keys.
    /// </summary>
    public void HelpBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        string strHelp = StrDictionary.GetClientDictionaryString("#{49000}");
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{49001}"), strHelp);
    }
    /// <summary>
    /// Runs the disable path with its own name to drop the item subscriptions. It then removes the
    /// two lifecycle subscriptions made in Awake.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.InitFinish, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.CloseEvent, HandleOnDisable);

    }
}
