/*
 * Runs an NGUI panel that lists equipment slots as tags on the left and shows the selected slot's
 * four XiLian attribute rows with lock toggles, costs and a power figure. It sends lock, open and
 * XiLian requests to the server. Awake binds widgets by list index and hooks the global panel
 * enable and disable events. Each enable registers the per-show events and rebuilds the tag list,
 * and UpdateShowEquip runs on ET_UpdateShowEquip to fill the right side. nNowEquip and nNowState
 * describe the shown slot and nQualityType the chosen cost mode. nLockNum is recounted from the
 * visible lock sprites before each cost-table lookup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Games.Item;
using UnityEngine;
using Shark;

public class EquipXiLianPanel : ComponentBase
{
	/// <summary>
	/// Holds the equipped items. After UpdateEquipList it is left in the UnlockParam order from
	/// GetTwoOnEquipList. UpdateShowEquip and OnClickEquip search it by component point, so that
	/// order does not affect them.
	/// </summary>
	private List<Games.Item.CItem> vEquipList = new List<Games.Item.CItem>();
    /// <summary>
    /// Group names passed to AddEffectByGroupName, each kept at most once.
    /// </summary>
    private List<string> effectList = new List<string>();
	public UIScrollView	m_LeftScrollView	= null;
	public UIGrid	    m_LeftGrid			= null;
	public UIItemCtrl   m_EquipItem			= null;
	public UIItemCtrl   m_MustItem			= null;
	public UIItemCtrl   m_QualityItem		= null;
    public GameObject m_AttrInfo = null;
	public UILabel      m_XiLianNum			= null;
	public GameObject   m_XiLianEquipTag	= null;
    public GameObject   m_NoEquip           = null;
    public GameObject   m_MustLock          = null;
    public GameObject   m_QualityLock       = null;
    public GameObject   m_MoneyLabel        = null;
    public GameObject   m_QualityLabel      = null;
    public GameObject   m_Attr              = null;
    public GameObject   m_NoAttr            = null;
    public GameObject   m_AddQualityPanel   = null;
    public UILabel      m_PowerLabel        = null;    
    public GameObject   PanelEffect         = null;
    public GameObject   EquipEffect         = null;
    public GameObject   m_PowerSub          = null;
    public GameObject   m_PowerAdd          = null;
    public UILabel      m_ChangePower       = null;
    public GameObject   m_ParentForGoldItem = null;
    public GameObject   m_GoldItem          = null;
    public GameObject   m_LockBtnList       = null;
    public GameObject   m_HelpBtn           = null;
    public GameObject   m_XiLianBtn         = null;
    public GameObject   m_YuanBaoBtn        = null;
    public GameObject   m_CloseTipsBtn      = null;
    public GameObject   m_HighQualityItemBtn= null;
    public GameObject   m_LowQualityItemBtn= null;
    public GameObject   m_AddSptiteBtn      = null;
    public GameObject   m_CancelQualityItemBtn = null;
    //当前装备
    int nNowEquip = 0;
    //锁定条目数
    int nLockNum = 0;
    //最大有效词条数
    int nMaxAttrNum = 0;
    //道具类型
    int nQualityType = 0;
    //当前状态
    int nNowState = 0;
    /// <summary>
    /// Dictionary keys. The first is formatted with the one-based number of a row not yet opened;
    /// the second is shown for an opened row that holds no attribute.
    /// </summary>
    const string NoActivityStrId = "#{9100}";
    const string NoOpenStrId     = "#{9101}";

    /// <summary>
    /// NGUI colour tags in [RRGGBBAA] form. UpdateAttrInfo picks one of these by the last decimal
    /// digit of an attribute entry; the others colour count labels.
    /// </summary>
    const string AttrQuality_1 = "[C4C4C4FF]";
    const string AttrQuality_2 = "[399FF6FF]";
    const string AttrQuality_3 = "[C042DCFF]";
    const string AttrQuality_4 = "[FFBD00FF]";
    const string AttrQuality_5 = "[FF0A0AFF]";
    const string RedColor      = "[FF0A0AFF]";
    const string NumLabelColor = "[43596BFF]";
    const string WhiteColor    = "[FFFFFFFF]";


    /// <summary>
    /// Scroll targets for the left list. While m_offsetY is non-zero, Update eases the scroll
    /// view's local position toward m_targetPos and its clip offset toward m_tartgetOffset.
    /// delayAutoMove sets all three.
    /// </summary>
    Vector2 m_targetPos;
    Vector2 m_tartgetOffset;
    int m_offsetY = 0;

	/// <summary>
	/// Set on each enable. The first tag built in UpdateEquipList that passes IsSelectTag clears
	/// it, so at most one tag is selected per rebuild.
	/// </summary>
	bool IsUpdateShowEquip = false;
    /// <summary>
    /// Pairs a Tab_FunctionBase id (component point plus 71) with its UnlockParam, so empty
    /// components can be sorted by level.
    /// </summary>
    class SimFunctionId
    {
        public int Id;
        public int Level;
    }
    /// <summary>
    /// -1 means there is no baseline, so the next UpdatePower stores the current power without
    /// showing a change.
    /// </summary>
    int nOldPower = 0;
	
	
	public override void Awake()
	{
		// Widget references come from fixed positions in the root's AttributeList, so the prefab's
		// list order must match these indices. Index 33 is one quality-effect object handed to all
		// three item controls.
		AttributeList UiAttributes = rootObj.GetComponent<AttributeList>();
		//左侧
		m_LeftScrollView	= UiAttributes.m_lstGameObj[0].GetComponent<UIScrollView>();
		m_LeftGrid			= UiAttributes.m_lstGameObj[1].GetComponent<UIGrid>();
        m_EquipItem = CheckAndAddComp<UIItemCtrl>(UiAttributes.m_lstGameObj[2]);
        m_EquipItem.SetQualityEffect(UiAttributes.m_lstGameObj[33]);
        m_MustItem = CheckAndAddComp<UIItemCtrl>(UiAttributes.m_lstGameObj[3]);
        m_MustItem.SetQualityEffect(UiAttributes.m_lstGameObj[33]);
        m_QualityItem = CheckAndAddComp<UIItemCtrl>(UiAttributes.m_lstGameObj[4]);
        m_QualityItem.SetQualityEffect(UiAttributes.m_lstGameObj[33]);
        m_AttrInfo = UiAttributes.m_lstGameObj[5];
        m_XiLianNum = UiAttributes.m_lstGameObj[6].GetComponent<UILabel>();
        m_XiLianEquipTag = UiAttributes.m_lstGameObj[7];
        m_NoEquip = UiAttributes.m_lstGameObj[8];
        m_MustLock = UiAttributes.m_lstGameObj[9];
        m_QualityLock = UiAttributes.m_lstGameObj[10];
        m_MoneyLabel = UiAttributes.m_lstGameObj[11];
        m_QualityLabel = UiAttributes.m_lstGameObj[12];
        m_Attr = UiAttributes.m_lstGameObj[13];
        m_NoAttr = UiAttributes.m_lstGameObj[14];
        m_AddQualityPanel = UiAttributes.m_lstGameObj[15];
        m_PowerLabel = UiAttributes.m_lstGameObj[16].GetComponent<UILabel>();        
        PanelEffect = UiAttributes.m_lstGameObj[17];
        EquipEffect = UiAttributes.m_lstGameObj[18];
        m_PowerSub = UiAttributes.m_lstGameObj[19];
        m_PowerAdd = UiAttributes.m_lstGameObj[20];
        m_ChangePower = UiAttributes.m_lstGameObj[21].GetComponent<UILabel>();       
        m_ParentForGoldItem = UiAttributes.m_lstGameObj[22];
        m_GoldItem = UiAttributes.m_lstGameObj[23];
        m_LockBtnList = UiAttributes.m_lstGameObj[24];
        m_HelpBtn = UiAttributes.m_lstGameObj[25];
        m_XiLianBtn = UiAttributes.m_lstGameObj[26];
        m_YuanBaoBtn = UiAttributes.m_lstGameObj[27];
        m_CloseTipsBtn = UiAttributes.m_lstGameObj[28];
        m_HighQualityItemBtn = UiAttributes.m_lstGameObj[29];
        m_LowQualityItemBtn = UiAttributes.m_lstGameObj[30];
        m_AddSptiteBtn = UiAttributes.m_lstGameObj[31];
        m_CancelQualityItemBtn = UiAttributes.m_lstGameObj[32];
		
        // Rows 0 to 3 each get a lock toggle and an open button. OnClickLock relies on each row
        // object being named by its index.
        for (int i = 0; i <= 3; i++)
        {
            UIEventListener.Get(m_LockBtnList.transform.Find(i.ToString() + "/Active/LockInfo/Bg").gameObject).onClick = OnClickLock;
            UIEventListener.Get(m_LockBtnList.transform.Find(i.ToString() + "/UnActive/OpenBtn").gameObject).onClick = OpenXiLianAttr;
        }

        UIEventListener.Get(m_HelpBtn).onClick = JiFenHelpTipsBtnOnClick;
        UIEventListener.Get(m_XiLianBtn).onClick = OnClickXiLian;        
		UIEventListener.Get(m_MustItem.rootObj).onClick = OnClickMustItem;
        UIEventListener.Get(m_QualityItem.rootObj).onClick = OnClickQualityItem;
        UIEventListener.Get(m_YuanBaoBtn.gameObject).onClick = ChangeMoneyQualityItem;
        UIEventListener.Get(m_CloseTipsBtn.gameObject).onClick = CloseTipsPanel;
        UIEventListener.Get(m_HighQualityItemBtn.gameObject).onClick = OnClickLowQualityItem;
        UIEventListener.Get(m_LowQualityItemBtn.gameObject).onClick = OnClickHighQualityItem;
        UIEventListener.Get(m_EquipItem.rootObj).onClick = OnClickEquip;
        UIEventListener.Get(m_AddSptiteBtn).onClick = AddQualityItem;
        UIEventListener.Get(m_CancelQualityItemBtn).onClick = CancelQualityItem;

        // Instantiates the gold item template under its parent, then sets up the money control
        // found inside it for the two gold types.
        NGUITools.AddChild(m_ParentForGoldItem,m_GoldItem);
       	m_ParentForGoldItem.transform.GetComponentInChildren<UIMoneyOpt>().
       	InitBtn(MONEYTYPE.MT_GOLD, MONEYTYPE.MT_BGOLD, MONEYTYPE.MT_NONE, MONEYTYPE.MT_NONE);

        // Calls the enable handler once directly, besides registering it, so the per-show events
        // and the tag list are also set up from Awake.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_PanelOnEnabled, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_PanelOnDisabled, HandleOnDisable);
	}


    /// <summary>
    /// Per-show setup. It registers the events that only matter while the panel is visible, marks
    /// the list for one selection and rebuilds it through Init.
    /// </summary>
    public void HandleOnEnable(string str)
    {
        // Panel events are broadcast for every panel, so only an event carrying this root's name
        // is handled.
        if (!IsEqualObjName(str)) return;
        IsUpdateShowEquip = true;
        CEventManager.Instance.RegisterEvent<int, int>(EEventType.ET_UpdateShowEquip, UpdateShowEquip);
        CEventManager.Instance.RegisterEvent<int>(EEventType.ET_UdateEquip, UpdatEquip);
        CEventManager.Instance.RegisterEvent(EEventType.ET_SetXiLianEffect, SetXiLianEffect);
        CEventManager.Instance.RegisterEvent<int>(EEventType.ET_SetOpenXiLianEffect, SetOpenXiLianEffect);
        CEventManager.Instance.RegisterEvent(EEventType.ET_HideEffectPanel, HideEffectPanel);
        CEventManager.Instance.RegisterEvent(EEventType.ET_UpdateEquipXiLianTagRedpoint, UpdateXiLianTagRed);
        // Clearing the baseline makes the first power shown after opening appear without a change
        // arrow.
        nOldPower = -1;
        Init();
    }


    /// <summary>
    /// Undoes each registration made in HandleOnEnable, using the same handlers.
    /// </summary>
    public void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str)) return;
        CEventManager.Instance.UnRegisterEvent<int, int>(EEventType.ET_UpdateShowEquip, UpdateShowEquip);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ET_UdateEquip, UpdatEquip);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_SetXiLianEffect, SetXiLianEffect);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ET_SetOpenXiLianEffect, SetOpenXiLianEffect);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_HideEffectPanel, HideEffectPanel);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_UpdateEquipXiLianTagRedpoint, UpdateXiLianTagRed);
        // Resetting to -1 makes IsSelectTag accept any point, so the next rebuild selects the
        // first tag built.
        GameManager.gameManager.PlayerDataPool.CurXiLianStrengthenEquip = -1;
    }

    /// <summary>
    /// Resets the cost mode to -1 before rebuilding, so no chosen cost item carries over to the new
    /// list.
    /// </summary>
    void Init()
    {
        nQualityType = -1;
        UpdateEquipList();
    }

    /// <summary>
    /// Refreshes the tag whose item now sits in the given component and selects it again, then
    /// updates the remaining-count label.
    /// </summary>
    void UpdatEquip(int Compoint)
    {
        for (int i = 0; i < m_LeftGrid.GetChildList().Count; i++)
        {
            XiLianEquipTag tag = CheckAndAddComp<XiLianEquipTag>(m_LeftGrid.GetChildList()[i].gameObject);
            if (tag != null)
            {
                // Matches a tag by asking the equip pack for the component of the tag's item
                // rather than by a stored point. Re-initialising with the tag's own star count and
                // index keeps its place in the list.
                if (tag.vEquipItem != null && Compoint == GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(tag.vEquipItem.ItemGuid))
                {
                    tag.Init(tag.vEquipItem, GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(tag.vEquipItem.ItemGuid), tag.nStarNum, tag.nIndex);
                    tag.SelectEquip();
                }
            }
        }
        UpdateXiLianNum();
    }


    /// <summary>
    /// For the tag whose item sits in the given component, scrolls it into view and plays its open
    /// effect.
    /// </summary>
    public void SetOpenXiLianEffect(int Compoint)
    {
        for (int i = 0; i < m_LeftGrid.GetChildList().Count; i++)
        {
            XiLianEquipTag tag = CheckAndAddComp<XiLianEquipTag>(m_LeftGrid.GetChildList()[i].gameObject);
            if (tag != null)
            {
                if (tag.vEquipItem != null && Compoint == GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(tag.vEquipItem.ItemGuid))
                {
                    AddAndProcessCoroutine(delayAutoMove(tag));
                    tag.SetOpenEffect();
                }
            }
        }
    }


    /// <summary>
    /// Rebuilds the left grid in four passes. First come active slots (state 1), then inactive
    /// slots whose UnlockParam is below the player level (state 3), then inactive slots at or above
    /// it (state 2), then components with no equipped item (state 4). itemId counts the built tags
    /// and becomes each tag's nIndex, which delayAutoMove uses for scrolling.
    /// </summary>
    void UpdateEquipList()
    {
        vEquipList = GetOnEquipList();
        NGUITools.DestroyChildren(m_LeftGrid.transform);
        var itemId = 0;

        for (int i = 0; i < vEquipList.Count; i++)
        {
            int componetPoint = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(vEquipList[i].ItemGuid);
            // Only component points below 10 get tags. Bit componetPoint of the EMDI_EquipRecast
            // mission data marks a slot as active.
            if (componetPoint < 10)
            {
                if (BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_EquipRecast), componetPoint))
                {
                    GameObject temp = NGUITools.AddChild(m_LeftGrid.gameObject, m_XiLianEquipTag);
                    XiLianEquipTag obj = (XiLianEquipTag)CheckAndAddComp(temp, typeof(XiLianEquipTag));
                    obj.Init(vEquipList[i], componetPoint, vEquipList[i].StartCount, itemId++);
                    if (IsUpdateShowEquip && IsSelectTag(componetPoint))
                    {
                        nNowState = 1;
                        IsUpdateShowEquip = false;
                        obj.SelectEquip();
                        AddAndProcessCoroutine(delayAutoMove(obj));
                    }
                }

            }
        }
        //未激活的
        for (int i = 0; i < vEquipList.Count; i++)
        {
            int componetPoint = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(vEquipList[i].ItemGuid);
            if (componetPoint < 10)
            {
                // Tab_FunctionBase rows are looked up as component point plus 71. or is true while
                // UnlockParam is at least the player level, and and is the activation bit. This
                // pass therefore takes inactive slots whose UnlockParam is below the level.
                // Example: UnlockParam 40 and level 45 give or false.
                Tab_FunctionBase dropItem = DataInstance<Tab_FunctionBase>.Instance.GetDataById(componetPoint + 71);
                if (dropItem == null)
                    return;
                bool or = dropItem.UnlockParam >= GameManager.gameManager.PlayerDataPool.AttrData.Level;
                bool and = BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_EquipRecast), componetPoint);
                if (or == false && and == false)
                {
                    GameObject temp = NGUITools.AddChild(m_LeftGrid.gameObject, m_XiLianEquipTag);
                    XiLianEquipTag obj = (XiLianEquipTag)CheckAndAddComp(temp, typeof(XiLianEquipTag));
                    obj.Init(vEquipList[i], componetPoint, vEquipList[i].StartCount, itemId++);
                    if (IsUpdateShowEquip && IsSelectTag(componetPoint))
                    {
                        nNowState = 3;
                        IsUpdateShowEquip = false;
                        obj.SelectEquip();
                        AddAndProcessCoroutine(delayAutoMove(obj));
                    }
                }
            }
        }

        // Re-reads the equipment in UnlockParam order. This pass takes inactive slots whose
        // UnlockParam is at least the player level. vEquipList keeps this order afterwards.
        vEquipList = GetTwoOnEquipList();
        for (int i = 0; i < vEquipList.Count; i++)
        {
            int componetPoint = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(vEquipList[i].ItemGuid);
            if (componetPoint < 10)
            {
                Tab_FunctionBase dropItem = DataInstance<Tab_FunctionBase>.Instance.GetDataById(componetPoint + 71);
                if (dropItem == null)
                    return;
                bool or = dropItem.UnlockParam >= GameManager.gameManager.PlayerDataPool.AttrData.Level;
                bool and = BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_EquipRecast), componetPoint);
                if (or == true && and == false)
                {
                    GameObject temp = NGUITools.AddChild(m_LeftGrid.gameObject, m_XiLianEquipTag);
                    XiLianEquipTag obj = (XiLianEquipTag)CheckAndAddComp(temp, typeof(XiLianEquipTag));
                    obj.Init(vEquipList[i], componetPoint, vEquipList[i].StartCount, itemId++);
                    if (IsUpdateShowEquip && IsSelectTag(componetPoint))
                    {
                        nNowState = 2;
                        IsUpdateShowEquip = false;
                        obj.SelectEquip();
                        AddAndProcessCoroutine(delayAutoMove(obj));
                    }
                }
            }
        }

        //没装备的
        List<SimFunctionId> levelSort = new List<SimFunctionId>();
        // Collects every component 0 to 9 that has a Tab_FunctionBase row, storing the table id
        // and its UnlockParam.
        for (int id = 0; id < 10; id++)
        {
            Tab_FunctionBase dropItem = DataInstance<Tab_FunctionBase>.Instance.GetDataById(id + 71);
            if(dropItem!=null)
            {
                SimFunctionId temp = new SimFunctionId();
                temp.Id = id + 71;
                temp.Level = dropItem.UnlockParam;
                levelSort.Add(temp);
            }
        }

        levelSort.Sort(SortByLevel);

        // For each collected component in level order, scans vEquipList. When idx reaches the
        // count, no equipped item sits in that component, so an empty tag with no item and zero
        // stars is added.
        for(int i = 0;i < levelSort.Count;i++)
        {
            int idx = 0;
            for (idx = 0; idx < vEquipList.Count; idx++)
            {
                if (GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(vEquipList[idx].ItemGuid) == levelSort[i].Id-71)
                    break;
            }      
            if (idx == vEquipList.Count)
            {
                GameObject temp = NGUITools.AddChild(m_LeftGrid.gameObject, m_XiLianEquipTag);
                XiLianEquipTag obj = (XiLianEquipTag)CheckAndAddComp(temp, typeof(XiLianEquipTag));
                obj.Init(null, levelSort[i].Id-71, 0, itemId++);
                if (IsUpdateShowEquip && IsSelectTag(levelSort[i].Id - 71))
                {
                    nNowState = 4;
                    IsUpdateShowEquip = false;
                    obj.SelectEquip();
                    AddAndProcessCoroutine(delayAutoMove(obj));
                }
            }
        }

        // Lays out the tags added above before the count label is refreshed.
        m_LeftGrid.Reposition();
        UpdateXiLianNum();
    }


    /// <summary>
    /// Orders ascending by Level, then by Id when levels are equal. Example: {Id 73, Level 30}
    /// against {Id 71, Level 30} returns 73 - 71 = 2, so 71 comes first.
    /// </summary>
    int SortByLevel(SimFunctionId x, SimFunctionId y)
    {
        if (x.Level != y.Level)
            return x.Level - y.Level;
        return x.Id - y.Id;
    }

    //显示具体装备的洗炼属性
    void UpdateShowEquip(int nComPonent,int nState = -1)
    {
        // A state other than -1 comes with a slot change. It resets the power baseline and drops
        // any chosen cost item before the new state is stored.
        if (nState != -1)
        {
            nOldPower = -1;
            nNowState = nState;
            CancelQualityItem(null);
        }
        CloseQualityPanel();
        nNowEquip = nComPonent;
        m_NoEquip.SetActive(true);
        // Starts from a blank item, which is used when no equipped item matches nComPonent. If
        // several match, the last one wins.
        Games.Item.CItem EquipItem = new Games.Item.CItem();
        for (int i = 0; i < vEquipList.Count; i++)
        {
            if (nNowEquip == GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(vEquipList[i].ItemGuid))
            {
                EquipItem = vEquipList[i];
            }
        }

        // nNowState codes as set by UpdateEquipList: 1 is an active slot, 2 is inactive with
        // UnlockParam at least the player level, 3 is inactive below it, and 4 has no equipment.
        // Only state 1 shows attributes, locks and the money cost.
        if (nNowState == 1)
        {
            //隐藏装备UI未洗练的内容          
            m_NoAttr.SetActive(false);
            m_Attr.SetActive(true);

            m_EquipItem.ChangeItem(EquipItem);
            // Hides stars 1 to 3, then shows stars 1 up to the item's StartCount.
            for (int i = 1; i <= 3; i++)
            {
                m_EquipItem.rootTransform.Find("Star/" + i.ToString()).gameObject.SetActive(false);
            }
            for (int i = 1; i <= EquipItem.StartCount; i++)
            {
                m_EquipItem.rootTransform.Find("Star/" + i.ToString()).gameObject.SetActive(true);
            }

            m_NoEquip.SetActive(false);
            m_MoneyLabel.SetActive(true);
            m_QualityLabel.SetActive(false);
            UpdateAttrInfo();
            UpdateLockInfo();
            m_EquipItem.rootObj.transform.Find("QualityEffect").gameObject.SetActive(true);
        }
        else
        {
            //显示装备UI未洗练的内容
            m_QualityLabel.SetActive(false);
            m_MoneyLabel.SetActive(false);
            m_Attr.SetActive(false);
            m_NoAttr.SetActive(true);

            // Leaving state 1 forgets the cost mode and clears the equip effect and item icons.
            // State 3 matches neither message branch, so the label text is empty.
            nQualityType = -1;
            NGUITools.DestroyChildren(EquipEffect.transform);
            CancelAllInfo();
            string str = "";
            if (nNowState == 2)
            {
               str = StrDictionary.GetClientDictionaryString("#{9122}");
            }
            else if (nNowState == 4)
            {
                //没装备
                str = StrDictionary.GetClientDictionaryString("#{9121}");
            }
            m_NoAttr.transform.Find("Label").GetComponent<UILabel>().text = str;
        }

        // States 1 and 4 highlight the tag whose EquipPoint equals the shown slot. In states 2 and
        // 3 every tag is shown unselected.
        if (nNowState == 1 || nNowState == 4)
        {
            for (int i = 0; i < m_LeftGrid.GetChildList().Count; i++)
            {
                XiLianEquipTag tag = CheckAndAddComp<XiLianEquipTag>(m_LeftGrid.GetChildList()[i].gameObject);
                if (tag != null)
                {
                    if(nNowEquip == tag.EquipPoint)
                    {
                        tag.SetActive();
                    }
                    else
                    {
                        tag.SetUnActive();
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < m_LeftGrid.GetChildList().Count; i++)
            {
                XiLianEquipTag tag = (XiLianEquipTag)CheckAndAddComp(m_LeftGrid.GetChildList()[i].gameObject, typeof(XiLianEquipTag));
                if (tag != null)
                {
                    tag.SetUnActive();
                }
            }
        }

        // These refreshers run after the state is set. Each one recounts nLockNum from the lock
        // sprites currently shown.
        UpdateQualityItem(nQualityType);
        UpdateMustItem();
        UpdateMoneyLabel();
        UpdateXiLianNum();
    }


    //更新锁定品质与指定品质道具信息
    public void OnClickMustItem(GameObject go)
    {
        // The Tab_EquipRecast row is keyed by the number of locked rows. The tip shows a blank
        // item that carries only that row's MustItemId.
        Tab_EquipRecast dropItem = DataInstance<Tab_EquipRecast>.Instance.GetDataById(nLockNum);
        if (dropItem == null)
            return;
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        Games.Item.CItem xilianItem = new Games.Item.CItem();
        xilianItem.ItemId = dropItem.MustItemId;


        // Converts the clicked widget's world position into UIRoot space and shifts it by half the
        // width and half the height plus 3.5, which puts the tip at the widget's top-right corner.
        // Example: a widget 80 by 80 gives offsets of 40 and 43.5.
        Vector3 vCenter = UIRoot.list[0].transform.InverseTransformPoint(go.transform.position);
        vCenter.x += go.GetComponent<UIWidget>().width / 2;
        vCenter.y += go.GetComponent<UIWidget>().height / 2 + 3.5f;
        PopTip.Instance.ToPopItemTips(xilianItem, null, vCenter, true, true);
    }
    public void OnClickQualityItem(GameObject go)
    {
        // Shows a tip only in cost modes 3 and 2, using HighItemId or LowItemId from the row for
        // the current lock count. The money modes play the click sound and return without a tip.
        Tab_EquipRecast dropItem = DataInstance<Tab_EquipRecast>.Instance.GetDataById(nLockNum);
        if (dropItem == null)
            return;
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        Games.Item.CItem xilianItem = new Games.Item.CItem();
        if (nQualityType == 3)
        {
            xilianItem.ItemId = dropItem.HighItemId;
        }
        else if(nQualityType == 2)
        {
            xilianItem.ItemId = dropItem.LowItemId;
        }
        else
        {
            return;
        }
        Vector3 vCenter = UIRoot.list[0].transform.InverseTransformPoint(go.transform.position);
        vCenter.x += go.GetComponent<UIWidget>().width / 2;
        vCenter.y += go.GetComponent<UIWidget>().height / 2 + 3.5f;
		
		PopTip.Instance.ToPopItemTips(xilianItem, null, vCenter, true, true);
    }
    public void OnClickEquip(GameObject go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        // Finds the equipped item in nNowEquip and shows its tip. When the slot has no item,
        // nothing is shown.
        for (int i = 0; i < vEquipList.Count; i++)
        {
            if(GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(vEquipList[i].ItemGuid) == nNowEquip)
            {
                Vector3 vCenter = UIRoot.list[0].transform.InverseTransformPoint(go.transform.position);
                vCenter.x += go.GetComponent<UIWidget>().width / 2;
                vCenter.y += go.GetComponent<UIWidget>().height / 2 + 3.5f;
				PopTip.Instance.ToPopItemTips(vEquipList[i], null, vCenter, true, true);
                return;
            }
        }
    }

    //更新锁
    void UpdateLockInfo()
    {
        // Reads the shown slot's lock bits from mission data EMDI_EquipRecastStart + nNowEquip,
        // where bit i locks row i. Example: flags 5 (binary 101) lock rows 0 and 2 and give
        // nLockNum 2. A locked row also has its lock group forced visible.
        nLockNum = 0;
        int nLockNumFlag = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_EquipRecastStart + nNowEquip);
        for (int i = 0; i < 4; i++)
        {
            if(BitOperator.GetBitFlag(nLockNumFlag,i))
            {
                m_AttrInfo.transform.Find(i.ToString() + "/Active/LockInfo/Sprite").gameObject.SetActive(true);
                m_AttrInfo.transform.Find(i.ToString() + "/Active/LockInfo").gameObject.SetActive(true);
                nLockNum++;
            }
            else
            {
                m_AttrInfo.transform.Find(i.ToString() + "/Active/LockInfo/Sprite").gameObject.SetActive(false);
            }
        }        
        // UpdateLockList compares nLockNum with nMaxAttrNum, so UpdateAttrInfo has to run before
        // this method.
        UpdateLockList();
    }

    //更新属性
    void UpdateAttrInfo()
    {     
        // The shared list holds 11 entries per row, and this slot's entry in row k is at nNowEquip
        // + 11k. i / 11 recovers k while nNowEquip is below 11. Example: nNowEquip 3 reads indices
        // 3, 14, 25 and 36 for rows 0 to 3.
        List<int> vAttrInfo = GameManager.gameManager.PlayerDataPool.EquipXiLianAttrAndValue;
        nMaxAttrNum = 0;
        for (int i = nNowEquip; i < vAttrInfo.Count; i += 11)
        {
            GameObject attrObj = m_AttrInfo.transform.Find((i / 11).ToString()).gameObject;
            if (attrObj == null)
                continue;
            // -1 marks a row not yet opened and offers the open button. 0 marks an opened, empty
            // row. Both 0 and any attribute count toward nMaxAttrNum.
            if (vAttrInfo[i] == -1)
            {
                attrObj.transform.Find("Active").gameObject.SetActive(false);
                attrObj.transform.Find("UnActive").gameObject.SetActive(true);
                GameObject unActiveObj = attrObj.transform.Find("UnActive").gameObject;
                unActiveObj.transform.Find("Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString(NoActivityStrId, (i / 11 + 1).ToString());
                unActiveObj.transform.Find("OpenBtn").gameObject.SetActive(true);
            }
            else if (vAttrInfo[i] == 0)
            {
                nMaxAttrNum++;
                attrObj.transform.Find("Active").gameObject.SetActive(false);
                attrObj.transform.Find("UnActive").gameObject.SetActive(true);
                GameObject unActiveObj = attrObj.transform.Find("UnActive").gameObject;
                unActiveObj.transform.Find("Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString(NoOpenStrId);
                unActiveObj.transform.Find("OpenBtn").gameObject.SetActive(false);
                
            }
            else
            {
                nMaxAttrNum++;
                attrObj.transform.Find("Active").gameObject.SetActive(true);
                attrObj.transform.Find("UnActive").gameObject.SetActive(false);
                GameObject showObj = attrObj.transform.Find("Active/AttrInfo").gameObject;
                GameObject lockObj = attrObj.transform.Find("Active/LockInfo").gameObject;
                // An entry packs three fields: the last digit is quality 1 to 5, the next three
                // digits are the attribute id, and value / 10 goes to the value formatter.
                // Example: 12345 gives quality 5, id 234 and 1234.
                Tab_StrDictionary attrDescTab = DataInstance<Tab_StrDictionary>.Instance.GetDataById(vAttrInfo[i] % 1000 / 10);
                if (attrDescTab == null)
                    return;
                string Quality = "";
				
				switch (vAttrInfo[i] % 10)
                {
                    case 1:
                        Quality = AttrQuality_1;
                        break;
                    case 2:
                        Quality = AttrQuality_2;
                        break;
                    case 3:
                        Quality = AttrQuality_3;
                        break;
                    case 4:
                        Quality = AttrQuality_4;
                        break;
                    case 5:
                        Quality = RedColor;
                        break;
                }
                int attrLow = 0, attrHigh = 0;
                //计算区域值
                Tab_EquipSource equipSource = DataInstance<Tab_EquipSource>.Instance.GetDataById(4);
                if (equipSource == null)
                    return;
                Tab_EquipSlotAttr equipSolt = DataInstance<Tab_EquipSlotAttr>.Instance.GetDataById(equipSource.Low);
                if (equipSolt == null)
                    return;
                
                int XiLianAttrId = vAttrInfo[i] % 1000 / 10;
                
                
                Tab_EquipExtraAttr equipTab = DataInstance<Tab_EquipExtraAttr>.Instance.GetDataById(XiLianAttrId);
                if (equipTab == null)
                    return;

                // This is integer maths: dividing by 10000 truncates before the multiplication by
                // 100, so the result is a multiple of 100 plus the attribute id. Example: Rate 50,
                // Low 2 and AttrList[0] 300 give 100 * 300 = 30000, then / 10000 = 3, then * 100 =
                // 300, plus id 12 = 312.
                attrLow = (equipSolt.Rate * equipSource.Low) * (equipTab.AttrList[0]) / 10000 * 100 + XiLianAttrId;

                equipSolt = DataInstance<Tab_EquipSlotAttr>.Instance.GetDataById(equipSource.High);
                
                attrHigh = (equipSolt.Rate * equipSource.High) * (equipTab.AttrList[0]) / 10000 * 100 + XiLianAttrId;


                string AttrRealVal = "";
                // attrLow % 100 equals the attribute id modulo 100, so this switch selects by
                // attribute. For the listed ids the lower bound is shown as 0.
                switch (attrLow % 100)
                {
                    case 4:
                    case 7:
                    case 8:
                    case 12:
                    case 13:
                    case 22:
                    case 23:
                    case 24:
                    case 25:
                    case 26:
                    case 27:
                    case 33:
                    case 45:
                    case 46:
                    case 47:
                    case 49:
                    case 50:
                    case 52:
                    case 57:
                    case 58:
                    case 59:
                    case 62:
                    case 64:
                    case 65:
                    case 66:
                    case 67:
                    case 69:
                    case 70:
                    case 71:
                    case 72:
                    case 73:
                    case 74:
                    case 75:
                    case 76:
                        AttrRealVal = "0";
                        break;

                    default:
                        AttrRealVal = UIManager.GetAttrValueTxtByAttrAndValue(attrLow);
                        break;
                }


                // Dividing the entry by 10 drops the quality digit and keeps attribute id and
                // value together for the formatter.
                SetAttrInfo(showObj, attrDescTab.StrDictionary, UIManager.GetAttrValueTxtByAttrAndValue(vAttrInfo[i] / 10), Quality, AttrRealVal, UIManager.GetAttrValueTxtByAttrAndValue(attrHigh));
            }
        }
        UpdatePower();
    }

    /// <summary>
    /// Sums Ratio * entry / 1000 over the shown slot's rows, using the Tab_AttrPowerBase row for
    /// each entry's attribute id. Rows without a table row add nothing. Example: Ratio 20 and entry
    /// 12345 add 246.9, which Convert.ToInt32 shows as 247.
    /// </summary>
    void UpdatePower()
    {
        float nowPower = 0;

        for (int i = nNowEquip; i < GameManager.gameManager.PlayerDataPool.EquipXiLianAttrAndValue.Count; i += 11)
        {
            Tab_AttrPowerBase dropItem = DataInstance<Tab_AttrPowerBase>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.EquipXiLianAttrAndValue[i] % 1000 / 10);
            if (dropItem != null)
            {
                nowPower += (dropItem.Ratio * GameManager.gameManager.PlayerDataPool.EquipXiLianAttrAndValue[i]) / 1000.0f;
            }
        }
        m_PowerLabel.text = System.Convert.ToInt32(nowPower).ToString();

        // With the -1 sentinel, the current power becomes the baseline silently. Otherwise the
        // arrow and difference show the change since the last call, and the baseline moves to the
        // new value. Example: baseline 240 and new power 247.0 show the add arrow and 7.
        if (nOldPower == -1)
        {
            nOldPower = System.Convert.ToInt32(nowPower);
            m_PowerSub.SetActive(false);
            m_PowerAdd.SetActive(false);
            m_ChangePower.text = "";
        }
        else
        {
            if (nOldPower == nowPower)
            {
                m_PowerSub.SetActive(false);
                m_PowerAdd.SetActive(false);
                m_ChangePower.text = "";
                nOldPower = (int)nowPower;
            }
            else if (nOldPower > nowPower)
            {
                m_PowerSub.SetActive(true);
                m_PowerAdd.SetActive(false);
                m_ChangePower.text = ((int)(nOldPower - nowPower)).ToString();
                nOldPower = (int)nowPower;
            }
            else if (nOldPower < nowPower)
            {

                m_PowerSub.SetActive(false);
                m_PowerAdd.SetActive(true);
                m_ChangePower.text = ((int)(nowPower - nOldPower)).ToString();
                nOldPower = (int)nowPower;
            }
        }
    }
    //更新洗练次数
    void UpdateXiLianNum()
    {
        // The mission value packs a day stamp as value / 100 and the remaining count as value %
        // 100. Example: 123402 gives stamp 1234 and count 2, shown as 2/3. When CheckRefreshTime
        // returns a different stamp, the stored count is not used and 3/3 is shown.
        int TimeData = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_EquipRecastTimes);
        int nNowTime = Shark.TimeCheckHelp.CheckRefreshTime(TimeData / 100, ERefreshType.ERT_Day);
        if (TimeData / 100 != nNowTime)
        {
            m_XiLianNum.text = NumLabelColor + StrDictionary.GetClientDictionaryString("#{1669155}") + "[-][1851A6FF]3/3";
        }
        else
        {
            if (TimeData % 100 == 0)
            {
                // A count of zero is coloured differently from the denominator that follows it.
                m_XiLianNum.text = NumLabelColor + StrDictionary.GetClientDictionaryString("#{1669155}") + "[-][C51C3CFF]0[-][43596BFF]/3";
            }
            else
            {
                m_XiLianNum.text = NumLabelColor + StrDictionary.GetClientDictionaryString("#{1669155}") + "[-][1851A6FF]" + (TimeData % 100).ToString() + "/3";
            }
        }
    }

    void UpdateMustItem()
    {
        // Counts locks from the visible lock sprites, because OnClickLock toggles a sprite and
        // calls this method before it writes the mission data. The count selects the
        // Tab_EquipRecast cost row.
        nLockNum = 0;
        for (int i = 0; i < 4; i++)
        {
            if (m_AttrInfo.transform.Find(i.ToString() + "/Active/LockInfo/Sprite").gameObject.activeSelf)
            {
                nLockNum++;
            }
        }

        Tab_EquipRecast dropItem = DataInstance<Tab_EquipRecast>.Instance.GetDataById(nLockNum);
        if (dropItem == null) return;

        if (nNowState != 1)
        {
            m_MustItem.rootObj.transform.Find("NumLabel").transform.gameObject.SetActive(false);
            m_MustLock.SetActive(true);
        }
        else
        {
            Games.Item.CItem xilianItem = new Games.Item.CItem();
            xilianItem.ItemId = dropItem.MustItemId;
            m_MustItem.ChangeItem(xilianItem);
            int nHasNum = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(dropItem.MustItemId);
            var label = m_MustItem.rootObj.transform.Find("NumLabel").GetComponent<UILabel>();
            label.gameObject.SetActive(true);
            m_MustLock.SetActive(false);
            // Shows owned/needed, in red when the player is short and white otherwise. Example: 3
            // owned and 5 needed show a red 3/5.
            if (nHasNum < dropItem.MustItemNum)
            {
                UIManager.SetLabel(label,RedColor + nHasNum + "/" + dropItem.MustItemNum);
            }
            else
            {
                UIManager.SetLabel(label,WhiteColor + nHasNum + "/" + dropItem.MustItemNum);
            }
        }
    }


    //更新指定品质道具信息
    public void AddQualityItem(GameObject m_Go)
    {
        // Opens the picker before the lookup, so a missing cost row leaves it open but unfilled.
        // Otherwise it fills the two item controls from the cost row for the current lock count,
        // each with item, caption and owned count.
        m_AddQualityPanel.SetActive(true);
        Tab_EquipRecast dropItem = DataInstance<Tab_EquipRecast>.Instance.GetDataById(nLockNum);
        if (dropItem == null)
            return;
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        UIItemCtrl m_AddHighItem = CheckAndAddComp<UIItemCtrl>(m_AddQualityPanel.transform.Find("1/ItemCtrl").gameObject);
        UIItemCtrl m_AddLowItem = CheckAndAddComp<UIItemCtrl>(m_AddQualityPanel.transform.Find("2/ItemCtrl").gameObject);
        Games.Item.CItem quality_1 = new Games.Item.CItem();
        quality_1.ItemId = dropItem.HighItemId;
        m_AddLowItem.ChangeItem(quality_1);
        Games.Item.CItem quality_2 = new Games.Item.CItem();
        quality_2.ItemId = dropItem.LowItemId;
        m_AddHighItem.ChangeItem(quality_2);
        if (DataInstance<Tab_CommonItem>.Instance.GetDataById(dropItem.HighItemId) != null)
        {
            m_AddLowItem.rootTransform.Find("ItemLabel").gameObject.GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{9106}");
            m_AddLowItem.rootTransform.Find("ItemNum").gameObject.GetComponent<UILabel>().text = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(quality_1.ItemId).ToString();
        }
        if (DataInstance<Tab_CommonItem>.Instance.GetDataById(dropItem.LowItemId) != null)
        {
            m_AddHighItem.rootTransform.Find("ItemLabel").gameObject.GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{9105}");
            m_AddHighItem.rootTransform.Find("ItemNum").gameObject.GetComponent<UILabel>().text = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(quality_2.ItemId).ToString();
        }
    }


    public void CloseQualityPanel()
    {
        m_AddQualityPanel.SetActive(false);
    }

    public void CloseTipsPanel(GameObject m_Go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        CloseQualityPanel();
    }

    /// <summary>
    /// Switches to cost mode 3, which UpdateQualityItem maps to HighItemId and HighItemNum.
    /// </summary>
    public void OnClickHighQualityItem(GameObject m_go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        UpdateQualityItem(3);
    }

    /// <summary>
    /// Switches to cost mode 2, which UpdateQualityItem maps to LowItemId and LowItemNum.
    /// </summary>
    public void OnClickLowQualityItem(GameObject m_go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        UpdateQualityItem(2);
    }

    //更新指定的道道具
    public void UpdateQualityItem(int QualityType)
    {
        // Cost modes: 0 and 1 pay with money (1 while the SureSprite is shown), 2 uses LowItemId,
        // 3 uses HighItemId, and -1 is the reset value. Switching within the same pair keeps the
        // current panel effect; any other change restarts it at the end.
        CloseQualityPanel();
        nLockNum = 0;
        bool Playsound = true;
        if ( ((QualityType == 0 || QualityType == 1) && (nQualityType == 0 || nQualityType == 1)) ||
             ((QualityType == 2 || QualityType == 3) && (nQualityType == 2 || nQualityType == 3))
           )
        {
            Playsound = false;
        }
        nQualityType = QualityType;

        for (int i = 0; i < 4; i++)
        {
            if (m_AttrInfo.transform.Find(i.ToString() + "/Active/LockInfo/Sprite").gameObject.activeSelf)
            {
                nLockNum++;
            }
        }

        // The cost row is looked up by lock count before any widget changes, so a missing row
        // leaves the slot as it was, apart from the new mode and the closed picker.
        Tab_EquipRecast dropItem = DataInstance<Tab_EquipRecast>.Instance.GetDataById(nLockNum);
        int nItemId = 0;
        int nGoodNum = 0;
        if (dropItem == null)
            return;
        if (QualityType == 2)
        {
            nItemId = dropItem.LowItemId;
            nGoodNum = dropItem.LowItemNum;
        }
        else if (QualityType == 3)
        {
            nItemId = dropItem.HighItemId;
            nGoodNum = dropItem.HighItemNum;
        }
        // There are three displays. Outside state 1 the slot shows as locked. In modes 2 and 3 it
        // shows the chosen item with its owned/needed count and quality caption. Otherwise it
        // shows the add button, whose Sprite_2 appears when either item is owned in the needed
        // number.
        if (nNowState != 1)
        {
            m_QualityItem.rootObj.transform.Find("NumLabel").transform.gameObject.SetActive(false);
            m_QualityLock.SetActive(true);
            m_QualityItem.rootObj.transform.Find("AddSprite").gameObject.SetActive(false);
            m_QualityItem.rootObj.transform.Find("SubSprite").gameObject.SetActive(false);
        }
        else if (nItemId != 0)
        {
            Games.Item.CItem xilianItem = new Games.Item.CItem();
            xilianItem.ItemId = nItemId;
            m_QualityItem.ChangeItem(xilianItem);
            if(m_QualityItem.rootObj.transform.Find("QualityEffect")!=null)
                m_QualityItem.rootObj.transform.Find("QualityEffect").gameObject.SetActive(true);
            int nHasNum = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(nItemId);
            var label = m_QualityItem.rootObj.transform.Find("NumLabel").GetComponent<UILabel>();
            label.gameObject.SetActive(true);
            m_QualityLock.SetActive(false);
            m_QualityItem.rootObj.transform.Find("SubSprite").gameObject.SetActive(true);
            m_QualityItem.rootObj.transform.Find("AddSprite").gameObject.SetActive(false);
            if (nHasNum < nGoodNum)
            {
                UIManager.SetLabel(label,RedColor + nHasNum + "/" + nGoodNum);
            }
            else
            {
                UIManager.SetLabel(label,WhiteColor + nHasNum + "/" + nGoodNum); ;
            }
            m_MoneyLabel.SetActive(false);
            m_QualityLabel.SetActive(true);
            if (QualityType == 2)
            {
                m_QualityLabel.GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{9105}");
            }
            else
            {
                m_QualityLabel.GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{9106}");
            }
        }
        else
        {
            m_QualityLock.SetActive(false);
            m_QualityItem.rootObj.transform.Find("SubSprite").gameObject.SetActive(false);
            Tab_EquipRecast item = DataInstance<Tab_EquipRecast>.Instance.GetDataById(nLockNum);
            if (item == null)
            {
                m_QualityItem.rootObj.transform.Find("AddSprite/Sprite_1").gameObject.SetActive(true);
                m_QualityItem.rootObj.transform.Find("AddSprite/Sprite_2").gameObject.SetActive(false);
            }
            else
            {
                int hasHighQualityNum = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(item.HighItemId);
                int hasLowQualityNum = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(item.LowItemId);
                // Example: owning 0 high and 4 low items against needs of 1 and 3 shows Sprite_2.
                if ((hasHighQualityNum >= item.HighItemNum) || (hasLowQualityNum >= item.LowItemNum))
                {
                    m_QualityItem.rootObj.transform.Find("AddSprite/Sprite_1").gameObject.SetActive(false);
                    m_QualityItem.rootObj.transform.Find("AddSprite/Sprite_2").gameObject.SetActive(true);
                }
                else
                {
                    m_QualityItem.rootObj.transform.Find("AddSprite/Sprite_1").gameObject.SetActive(true);
                    m_QualityItem.rootObj.transform.Find("AddSprite/Sprite_2").gameObject.SetActive(false);
                }
            }
            m_QualityItem.rootObj.transform.Find("AddSprite").gameObject.SetActive(true);
            m_QualityItem.rootObj.transform.Find("NumLabel").transform.gameObject.SetActive(false);
            m_QualityItem.rootObj.transform.Find("QualityIcon").gameObject.SetActive(true);
        }
        // Effects are rebuilt only on a pair change and only in state 1. Modes 0 and 1 play the
        // first effect set and modes 2 and 3 the second, because nQualityType already equals
        // QualityType at this point.
        if (Playsound == true)
        {
            NGUITools.DestroyChildren(PanelEffect.transform);
            if (nNowState != 1)
                return;
            if (QualityType == 0 || QualityType == 1)
            {
                SetOneEffect(); 
            }
            else if (QualityType == 3 || nQualityType == 2)
            {  
                SetTwoEffect();
            }
        }
    }


    /// <summary>
    /// Formats the gold cost from the current lock count's row into the money label. A missing row
    /// or string leaves the previous text in place.
    /// </summary>
    void UpdateMoneyLabel()
    {
        nLockNum = 0;
        for (int i = 0; i < 4; i++)
        {
            if (m_AttrInfo.transform.Find(i.ToString() + "/Active/LockInfo/Sprite").gameObject.activeSelf)
            {
                nLockNum++;
            }
        }

        Tab_EquipRecast dropItem = DataInstance<Tab_EquipRecast>.Instance.GetDataById(nLockNum);
        if (dropItem == null)
            return;
        string strValue = StrDictionary.GetClientDictionaryString("#{9103}", dropItem.GoldNum);
        if (strValue == null)
            return;
        m_MoneyLabel.transform.Find("Label").GetComponent<UILabel>().text = strValue;
    }
    /// <summary>
    /// Returns to money mode. It clears the chosen item's icon and border, hides the confirm sprite
    /// and finishes through UpdateQualityItem(0), which sets nQualityType to 0. The add-button
    /// check here uses nLockNum as it was last counted.
    /// </summary>
    public void CancelQualityItem(GameObject m_Go)
    {
        m_MoneyLabel.SetActive(true);
        m_QualityLabel.SetActive(false);
        m_QualityLock.SetActive(false);
        m_QualityItem.rootObj.transform.Find("SubSprite").gameObject.SetActive(false);
        Tab_EquipRecast item = DataInstance<Tab_EquipRecast>.Instance.GetDataById(nLockNum);
        if (item == null)
        {
            m_QualityItem.rootObj.transform.Find("AddSprite/Sprite_1").gameObject.SetActive(true);
            m_QualityItem.rootObj.transform.Find("AddSprite/Sprite_2").gameObject.SetActive(false);
        }
        else
        {
            int hasHighQualityNum = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(item.HighItemId);
            int hasLowQualityNum = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(item.LowItemId);

            if ((hasHighQualityNum >= item.HighItemNum) || (hasLowQualityNum >= item.LowItemNum))
            {
                m_QualityItem.rootObj.transform.Find("AddSprite/Sprite_1").gameObject.SetActive(false);
                m_QualityItem.rootObj.transform.Find("AddSprite/Sprite_2").gameObject.SetActive(true);
            }
            else
            {
                m_QualityItem.rootObj.transform.Find("AddSprite/Sprite_1").gameObject.SetActive(true);
                m_QualityItem.rootObj.transform.Find("AddSprite/Sprite_2").gameObject.SetActive(false);
            }
        }
        m_QualityItem.rootObj.transform.Find("AddSprite").gameObject.SetActive(true);
        m_QualityItem.rootObj.transform.Find("ItemIcon").GetComponent<UISprite>().spriteName = "";
        m_QualityItem.rootObj.transform.Find("QualityIcon").GetComponent<UISprite>().spriteName = "common_border_0";
        if (m_QualityItem.rootObj.transform.Find("QualityEffect")!=null)
            m_QualityItem.rootTransform.transform.Find("QualityEffect").gameObject.SetActive(false);
        m_MoneyLabel.transform.Find("SureSprite").gameObject.SetActive(false);
        UpdateQualityItem(0);
    }


    //更改到钱道具
    public void ChangeMoneyQualityItem(GameObject m_Go)
    {
        // Toggles between money modes 1 and 0. The visible SureSprite, not nQualityType, decides
        // which way it toggles.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

        if (m_MoneyLabel.transform.Find("SureSprite").gameObject.activeSelf)
        {
            nQualityType = 0;
            m_MoneyLabel.transform.Find("SureSprite").gameObject.SetActive(false);
        }
        else
        {
            nQualityType = 1;
            m_MoneyLabel.transform.Find("SureSprite").gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// ///锁相关
    /// </summary>
    public void OnClickLock(GameObject go)
    {
        // The clicked Bg sits at row/Active/LockInfo/Bg, so three parents up is the row object,
        // whose name is its index.
        go = go.transform.parent.parent.parent.gameObject;
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_LockXiLianAttr_Ask LockData = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_LockXiLianAttr_Ask();
        int index = int.Parse(go.name);
        // A visible lock sprite means the row is locked, so clicking it unlocks the row; otherwise
        // the click locks it.
        if (go.transform.Find("Active/LockInfo/Sprite").gameObject.activeSelf)
        {
            go.transform.Find("Active/LockInfo/Sprite").gameObject.SetActive(false);
            nLockNum--;
            LockData.IsLock = false;
        }
        else
        {
            go.transform.Find("Active/LockInfo/Sprite").gameObject.SetActive(true);
            nLockNum++;
            LockData.IsLock = true;
        }

        // Widgets refresh before the request is sent, and each refresher recounts locks from the
        // sprite just toggled.
        UpdateLockList();
        UpdateQualityItem(nQualityType);
        UpdateMustItem();
        UpdateMoneyLabel();

        LockData.Component = nNowEquip;
        LockData.Index = index;

        NetworkSystem.Instance.SendMessage(LockData);
        // Also writes the new bit into the slot's local lock mission data, so UpdateLockInfo and
        // the red-point checks read the new state. Example: flags 1 with row 2 locked become 5.
        int nLockInfo = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_EquipRecastStart + nNowEquip);
        GameManager.gameManager.MissionManager.Missions.SetMissionDataById(EMissionDataId.EMDI_EquipRecastStart + nNowEquip, BitOperator.SetBitFlag(nLockInfo, index, LockData.IsLock));
        UpdateXiLianTagRed();
        CEventManager.Instance.FireEvent(EEventType.ET_UpdateEquipXiLianAttr);
        GameManager.gameManager.UpAndRedPointManager.CheckEquipRedPoint();
    }
    /// <summary>
    /// Asks each tag that holds an item to refresh its red point; empty tags are skipped.
    /// </summary>
    public void UpdateXiLianTagRed()
    {
        for (int i = 0; i < m_LeftGrid.GetChildList().Count; i++)
        {
            var item = CheckAndAddComp<XiLianEquipTag>(m_LeftGrid.GetChildList()[i].gameObject);
            if (item != null)
            {
                if (item.vEquipItem != null)
                {
                    item.UpdateRedPoint();
                }
            }
        }
    }

    /// <summary>
    /// When all but one usable row are locked, the lock control of each unlocked active row is
    /// hidden, so at least one row stays unlocked. Otherwise every active row shows its lock
    /// control. Example: 3 usable rows with 2 locked hide the third row's control.
    /// </summary>
    public void UpdateLockList()
    {
        if (nMaxAttrNum == nLockNum + 1)
        {
            for (int i = 0; i < m_AttrInfo.transform.childCount; i++)
            {
                if (m_AttrInfo.transform.Find(i.ToString() + "/Active").gameObject.activeSelf)
                {
                    if (m_AttrInfo.transform.Find(i.ToString() + "/Active/LockInfo/Sprite").gameObject.activeSelf)
                    {
                        continue;
                    }
                    else
                    {
                        m_AttrInfo.transform.Find(i.ToString() + "/Active/LockInfo").gameObject.SetActive(false);
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < m_AttrInfo.transform.childCount; i++)
            {
                if (m_AttrInfo.transform.Find(i.ToString() + "/Active").gameObject.activeSelf)
                {
                    m_AttrInfo.transform.Find(i.ToString() + "/Active/LockInfo").gameObject.SetActive(true);
                }
            }
        }
    }


    /// <summary>
    /// Blanks the equip, must-item and quality-item icons, resets their borders to the default
    /// sprite and hides the stars and equip quality effect.
    /// </summary>
    void CancelAllInfo()
    {
        if (m_EquipItem.m_QualityIcon != null)
        {
            m_EquipItem.m_QualityIcon.spriteName = "common_border_0";
        }
        if (m_EquipItem.rootObj.transform.Find("QualityEffect") != null)
        {
            m_EquipItem.rootObj.transform.Find("QualityEffect").gameObject.SetActive(false);
        }
        m_EquipItem.m_ItemIcon.spriteName = "";
        for (int i = 1; i <= 3; i++)
        {
            m_EquipItem.rootTransform.Find("Star/" + i.ToString()).gameObject.SetActive(false);
        }

        if (m_MustItem.m_QualityIcon != null)
        {
            m_MustItem.m_QualityIcon.spriteName = "common_border_0";

        }
        m_MustItem.m_ItemIcon.spriteName = "";

        if (m_QualityItem.m_QualityIcon != null)
        {
            m_QualityItem.m_QualityIcon.spriteName = "common_border_0";
        }
        m_QualityItem.m_ItemIcon.spriteName = "";
    }

    /// <summary>
    /// Acts only in state 1. It sends the shown slot, the cost mode and the indices of rows that
    /// are both visible and locked. Example: with rows 0 and 2 locked, nIndex holds 0 and 2.
    /// </summary>
    public void OnClickXiLian(GameObject m_Go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        if (nNowState == 1)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_XiLianAttr_Ask xilian = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_XiLianAttr_Ask();
            for (int i = 0; i < m_AttrInfo.transform.childCount; i++)
            {
                if (m_AttrInfo.transform.Find(i.ToString() + "/Active").gameObject.activeSelf &&
                    m_AttrInfo.transform.Find(i.ToString() + "/Active/LockInfo/Sprite").gameObject.activeSelf)
                {
                    xilian.nIndex.Add(i);
                }
            }
            xilian.Component = nNowEquip;
            xilian.XiLianType = nQualityType;

            NetworkSystem.Instance.SendMessage(xilian);
        }
    }


    /// <summary>
    /// Asks for confirmation before opening a row; SrueOpen runs on OK.
    /// </summary>
    public void OpenXiLianAttr(GameObject m_Go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{9124}"), null, SrueOpen, null);
    }

    /// <summary>
    /// Sends an open request for the shown slot only, without a row index; param is not read.
    /// </summary>
    public void SrueOpen(System.Object param)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenXiLianAttr_Ask openAttr = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenXiLianAttr_Ask();
        openAttr.Component = nNowEquip;
        NetworkSystem.Instance.SendMessage(openAttr);
    }

    /// <summary>
    /// Copies the equip pack's list into a new list before sorting, so the pack's own order is
    /// unchanged. Items are ordered by component, ascending. A null or empty pack gives an empty
    /// list.
    /// </summary>
    private List<Games.Item.CItem> GetOnEquipList()
    {
        List<Games.Item.CItem> sortEquipList = new List<Games.Item.CItem>();
        List<Games.Item.CItem> allEquip = GameManager.gameManager.PlayerDataPool.EquipPack.GetList();
        if (allEquip != null && allEquip.Count != 0)
        {
            for (int i = 0; i < allEquip.Count; i++)
            {
                Games.Item.CItem itemAll = allEquip[i] as Games.Item.CItem;
                sortEquipList.Add(itemAll);
            }
        }

        if (sortEquipList != null && sortEquipList.Count != 0)
        {
            EquipItemCompare temp = new EquipItemCompare();
            sortEquipList.Sort(temp);
        }
        return sortEquipList;
    }

    /// <summary>
    /// Same copy as GetOnEquipList, but ordered by the UnlockParam of each item's component row.
    /// </summary>
    private List<Games.Item.CItem> GetTwoOnEquipList()
    {
        List<Games.Item.CItem> sortEquipList = new List<Games.Item.CItem>();
        List<Games.Item.CItem> allEquip = GameManager.gameManager.PlayerDataPool.EquipPack.GetList();
        if (allEquip != null && allEquip.Count != 0)
        {
            for (int i = 0; i < allEquip.Count; i++)
            {
                Games.Item.CItem itemAll = allEquip[i] as Games.Item.CItem;
                sortEquipList.Add(itemAll);
            }
        }

        if (sortEquipList != null && sortEquipList.Count != 0)
        {
            EquipTwoItemCompare comp = new EquipTwoItemCompare();
            sortEquipList.Sort(comp);
        }
        return sortEquipList;
    }

    /// <summary>
    /// Colours name and value with the quality tag, writes the range as (low-high) and repositions
    /// the UITable so the labels are laid out again after their widths change.
    /// </summary>
    private void SetAttrInfo(GameObject vObject, string AttrName, string AttrNum,string AttrQuality, string Low, string High)
    {
        UIManager.SetLabel(vObject.transform.Find("AttrName").GetComponent<UILabel>(), AttrQuality + AttrName);
        UIManager.SetLabel(vObject.transform.Find("AttrValue").GetComponent<UILabel>(), AttrQuality + "+"+AttrNum);
        UIManager.SetLabel(vObject.transform.Find("AttrRange").GetComponent<UILabel>(), "(" + Low + "-" + High + ")");
        vObject.gameObject.GetComponent<UITable>().Reposition();
    }


    /// <summary>
    /// Plays a one-shot effect on PanelEffect; StartOneLoopEffect swaps it for a looping one 0.68
    /// seconds later.
    /// </summary>
    void SetOneEffect()
    {        
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_xilian_NEW_05", PanelEffect, 0, "BG_FirstEffect", 5000, null);
        AddEffectByGroupName("BG_OneFirstEffect");
        AddAndProcessCoroutine(StartOneLoopEffect());
    }

    public IEnumerator StartOneLoopEffect()
	{
		yield return new WaitForSeconds(0.68f);
		SetOneLoopEffect();
	}
	
    /// <summary>
    /// Empties PanelEffect before the loop starts. If the panel left state 1 during the wait, no
    /// loop is added.
    /// </summary>
    public void SetOneLoopEffect()
    {
        if (PanelEffect == null)
            return;
        NGUITools.DestroyChildren(PanelEffect.transform);
        if (nNowState != 1)
            return;
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_xilian_NEW_06", PanelEffect, 0, "BG_FirstEffect", -1,null);
        AddEffectByGroupName("BG_FirstEffect");
    }

    /// <summary>
    /// Second effect set for item cost modes: a one-shot effect, then a looping one after the same
    /// 0.68-second wait.
    /// </summary>
    void SetTwoEffect()
    {
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_xilian_NEW_02", PanelEffect, 0, "BG_FirstEffect", 5000, null);
        AddEffectByGroupName("BG_FirstEffect");
        AddAndProcessCoroutine(StartTwoLoopEffect());
    }

    public IEnumerator StartTwoLoopEffect()
	{
		yield return new WaitForSeconds(0.68f);
		SetTwoLoopEffect();
	}
	
    public void SetTwoLoopEffect()
    {
        NGUITools.DestroyChildren(PanelEffect.transform);
        if (nNowState != 1)
            return;
         EffectManager.Instance.CreateEffect("UIEffect/BG_UI_xilian_NEW_01", PanelEffect, 0, "BG_FirstEffect", -1,null);
         AddEffectByGroupName("BG_FirstEffect");
    }

    /// <summary>
    /// Plays the sound and the short effect on the equip icon that follow a XiLian result event.
    /// </summary>
    public void SetXiLianEffect()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22032);
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_xilian_NEW_03", EquipEffect, 0, "BG_FirstEffect", 1000, null);
        AddEffectByGroupName("XiLianSucess");
    }

     public void AddEffectByGroupName(string name)
    {
        if (!effectList.Contains(name))
        {
            effectList.Add(name);
        }
    }


    /// <summary>
    /// Dictionary text stores line breaks as a literal backslash-n, which is replaced here with
    /// real newlines.
    /// </summary>
    public void JiFenHelpTipsBtnOnClick(GameObject m_Go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{9116}").Replace("\\n", "\n"), StrDictionary.GetClientDictionaryString("#{9115}"));
    }


    /// <summary>
    /// Returns true for the remembered point or, when none is remembered (-1), for any point.
    /// Example: a remembered 3 matches only point 3.
    /// </summary>
    public bool IsSelectTag(int nEquipPoint)
    {
        if (nEquipPoint == GameManager.gameManager.PlayerDataPool.CurXiLianStrengthenEquip || GameManager.gameManager.PlayerDataPool.CurXiLianStrengthenEquip == -1)
        {
            return true;
        }
        return false;

    }

    /// <summary>
    /// Waits so that it runs after UpdateEquipList has finished and repositioned the grid. It then
    /// treats a tag's row as spanning nIndex * 91 to (nIndex + 1) * 91 down the list and checks
    /// whether that row is out of view.
    /// </summary>
    IEnumerator delayAutoMove(XiLianEquipTag item)
    {
        yield return new WaitForSeconds(0);
        ScrollviewItemFit fit = item.rootObj.GetComponent<ScrollviewItemFit>();
        // Row below the view: scrolls so the row's bottom meets the view's bottom. Example: view
        // height 400, clip offset 0 and nIndex 5 give 546 > 400, so the clip-offset target is -146
        // and the position target 146.
        if (fit != null && item.nIndex >= 4 && m_LeftScrollView.panel.GetViewSize().y - m_LeftScrollView.panel.clipOffset.y < (item.nIndex + 1) * 91 )
        {
            m_tartgetOffset = new Vector2(-3, -((item.nIndex + 1) * 91 - m_LeftScrollView.panel.GetViewSize().y));
            m_targetPos = new Vector2(-3, (item.nIndex + 1) * 91 - m_LeftScrollView.panel.GetViewSize().y);
            m_offsetY = 1;
        }
        // Row above the view: scrolls so the row's top sits at the top of the view.
        if (fit != null && item.nIndex <= 6 && m_LeftScrollView.panel !=null && -m_LeftScrollView.panel.clipOffset.y > item.nIndex * 91 )
        {
            m_tartgetOffset = new Vector2(-3, -(item.nIndex * 91));
            m_targetPos = new Vector2(-3, (item.nIndex * 91));
            m_offsetY = 1;
        }
    }

    /// <summary>
    /// Each frame, moves position and clip offset a 5 * deltaTime share of their remaining gaps
    /// toward the targets, keeping NGUI's clipped content in step. It stops once the position is
    /// within a squared distance of 5 of its target.
    /// </summary>
    public override void Update()
    {
        if (m_offsetY != 0)
        {
            m_LeftScrollView.transform.localPosition = Vector3.Lerp(m_LeftScrollView.transform.localPosition, m_targetPos, 5 * Time.deltaTime);
            m_LeftScrollView.panel.clipOffset = Vector2.Lerp(m_LeftScrollView.panel.clipOffset, m_tartgetOffset, 5 * Time.deltaTime);
            if ((m_targetPos - (Vector2)m_LeftScrollView.transform.localPosition).sqrMagnitude < 5f)
            {
                m_offsetY = 0;
            }
        }
    }

    void HideEffectPanel()
    {
        PanelEffect.gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs the disable handler to drop the per-show events, then removes the two global panel
    /// handlers added in Awake.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_PanelOnEnabled, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_PanelOnDisabled, HandleOnDisable);
	}

    /// <summary>
    /// Orders items by equipment component, ascending.
    /// </summary>
    public class EquipItemCompare : IComparer<CItem>
    {
        public int Compare(CItem x, CItem y)
        {
            Tab_EquipAttr xData = x.GetEquipAttrTab;
            Tab_EquipAttr yData = y.GetEquipAttrTab;
            return xData.Component - yData.Component;
        }
    }

    /// <summary>
    /// Orders items by the UnlockParam of their component's Tab_FunctionBase row (component plus
    /// 71), ascending.
    /// </summary>
    public class EquipTwoItemCompare : IComparer<CItem>
    {
        public int Compare(CItem x, CItem y)
        {
            Tab_EquipAttr xData = x.GetEquipAttrTab;
            Tab_EquipAttr yData = y.GetEquipAttrTab;
            Tab_FunctionBase xItem = DataInstance<Tab_FunctionBase>.Instance.GetDataById(x.GetEquipAttrTab.Component + 71);
            Tab_FunctionBase yItem = DataInstance<Tab_FunctionBase>.Instance.GetDataById(y.GetEquipAttrTab.Component + 71);
            return xItem.UnlockParam - yItem.UnlockParam;
        }
    }
}
