/*
 * Runs the main JieYuan panel: ten equipment slots with lock covers, effects, red points and level
 * labels, a scrolling four-column bag grid, money and combat power labels, and buttons that open
 * sub-panels. Awake sizes the slot arrays, binds them by position, builds the wrap-content helper
 * and performs the first full refresh. The content, money, decompose, level-up and red-point
 * events are subscribed whenever an OnEnable broadcast matches this panel's root name. They are
 * dropped on a matching OnDisable and in Dispose. RefreshContent rebuilds everything from the
 * shared JieYuanData, setting slot visibility before the red points and labels that read it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Shark;

public class JieYuanMainUI : ComponentBase
{
    UICustomWrapContent m_WrapContent = null;
    GameObject m_LevelUpBtnRedPoint = null;
    GameObject m_DecomposeEffectPoint = null;
    /// <summary>
    /// The ten-element arrays are parallel: index i belongs to the component whose value is i + 1.
    /// </summary>
    GameObject[] m_LockGo = null;
    JieYuanItemCtrl[] m_Equip = null;

    UILabel m_MoneyLabel = null;
    UILabel m_CombatPowerLabel = null;
    UILabel[] m_LockLevelLabel = null;
    GameObject[] m_Effects = null;
    GameObject m_JieSoulRedPoint = null;
    GameObject m_ScaleEffectPoint = null;
    GameObject[] m_EquipRedPoints = null;
    GameObject[] m_ComponentLabel = null;

    int m_MoneyCount = 0;
    // Effects...
    bool isFirstOpenUI = true;
    /// <summary>
    /// Each effect constant is used both as the resource path after UIEffect/ and as the name
    /// argument to EffectManager.CreateEffect.
    /// </summary>
    string DECOMPOSE_EFFECT_NAME = "BG_UI_JieYuan_fenjie_Right_Bag";
    string EQUIP_EFFECT_NAME = "BG_UI_JieYuan_xiangqian";
    string SCALE_EFFECT_NAME = "BG_UI_JieYuan_Left_Scale_BG";
    string FAYUAN_BLUE = "BG_UI_JieYuan_Left_Panel_Bgs_Sprite_1_01";
    string FAYUAN_PURPLE = "BG_UI_JieYuan_Left_Panel_Bgs_Sprite_1_02";
    string FAYUAN_ORANGE = "BG_UI_JieYuan_Left_Panel_Bgs_Sprite_1_03";
    string FAYUAN_RED = "BG_UI_JieYuan_Left_Panel_Bgs_Sprite_1_04";
    string TIANXIN_PURPLE = "BG_UI_JieYuan_Left_Panel_Bgs_Sprite_2_01";
    string TIANXIN_ORANGE = "BG_UI_JieYuan_Left_Panel_Bgs_Sprite_2_02";
    string TIANXIN_RED = "BG_UI_JieYuan_Left_Panel_Bgs_Sprite_2_03";
    string JIEXIN_ORANGE = "BG_UI_JieYuan_Left_Panel_Bgs_Sprite_3_01";
    string JIEXIN_RED = "BG_UI_JieYuan_Left_Panel_Bgs_Sprite_3_02";

    JieYuanData JieYuanData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.JieYuanData;
        }
    }

    UIWrapContentHelper m_WrapContentHelper;
    /// <summary>
    /// Bag units split into rows of BAG_COLUMNS by GetBagList and read by OnRenderWrapContent with
    /// a row index.
    /// </summary>
    List<List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit>> m_BagList = new List<List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit>>();
    List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit> m_EquipList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit>();
    int BAG_COLUMNS = 4; // 背包列数
    /// <summary>
    /// The wrap content is always given BAG_CAPACITY / BAG_COLUMNS = 60 rows, whatever the bag
    /// holds; rows past m_BagList render as empty cells.
    /// </summary>
    int BAG_CAPACITY = 240; // 背包容量

    /// <summary>
    /// Must run before InitInspector, whose loops take their counts from these array lengths.
    /// </summary>
    void InitVariables()
    {
        m_LockGo = new GameObject[10];
        m_Equip = new JieYuanItemCtrl[10];
        m_LockLevelLabel = new UILabel[10];
        m_Effects = new GameObject[10];
        m_EquipRedPoints = new GameObject[10];
        m_ComponentLabel = new GameObject[10];
    }

    /// <summary>
    /// Objects are bound by position: 0 to 2 are the wrap content, the level-up red point and the
    /// decompose effect point. 3 to 12 are lock covers, 13 to 22 equipment slots and 23 to 32
    /// effect points. 33 and 34 are the JieSoul red point and the scale effect point, 35 to 44
    /// equipment red points and 45 to 54 component labels. Labels 0 and 1 are money and combat
    /// power, and 2 to 11 are lock levels. Buttons 0 to 7 take the handlers in the order added.
    /// </summary>
    void InitInspector()
    {
        AttributeList mAttrList = GetAttrList();

        List<GameObject> objList = mAttrList.m_lstGameObj;
        List<UILabel> labelList = mAttrList.m_lstLabel;
        List<UIButton> btnList = mAttrList.m_lstUIButton;

        m_WrapContent = objList[0].GetComponent<UICustomWrapContent>();
        m_LevelUpBtnRedPoint = objList[1];
        m_DecomposeEffectPoint = objList[2];
        for (int i = 0; i < m_LockGo.Length; i++)
        {
            m_LockGo[i] = objList[3 + i];
        }
        for (int i = 0; i < m_Equip.Length; i++)
        {
            m_Equip[i] = CheckAndAddComp<JieYuanItemCtrl>(objList[13 + i]);
            // Clearing before adding leaves exactly one click delegate on each slot button.
            m_Equip[i].rootObj.GetComponent<UIButton>().onClick.Clear();
            m_Equip[i].rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_Equip[i].BtnOnClick));
        }
        for (int i = 0; i < m_Effects.Length; i++)
        {
            m_Effects[i] = objList[23 + i];
        }
        m_JieSoulRedPoint = objList[33];
        m_ScaleEffectPoint = objList[34];
        for (int i = 0; i < m_EquipRedPoints.Length; i++)
        {
            m_EquipRedPoints[i] = objList[35 + i];
        }
        for (int i = 0; i < m_ComponentLabel.Length; i++)
        {
            m_ComponentLabel[i] = objList[45 + i];
        }

        m_MoneyLabel = labelList[0];
        m_CombatPowerLabel = labelList[1];
        for (int i = 0; i < m_LockLevelLabel.Length; i++)
        {
            m_LockLevelLabel[i] = labelList[2 + i];
        }

        btnList[0].onClick.Add(new EventDelegate(OnCloseBtnClick));
        btnList[1].onClick.Add(new EventDelegate(OnHelpBtnClick));
        btnList[2].onClick.Add(new EventDelegate(OnSuitBtnClick));
        btnList[3].onClick.Add(new EventDelegate(OnDecomposeBtnClick));
        btnList[4].onClick.Add(new EventDelegate(OnLevelUpBtnClick));
        btnList[5].onClick.Add(new EventDelegate(OnJieSoulBtnClick));
        btnList[6].onClick.Add(new EventDelegate(OnLevelUpInfoBtnClick));
        btnList[7].onClick.Add(new EventDelegate(OnAttrInfoBtnClick));
    }

    public override void Awake()
    {
        InitVariables();
        InitInspector();

        InitLockGo();
        InitComponentLabel();
        InitEquipEffect();

        // The helper calls OnRenderWrapContent for each row it renders, passing the row object and
        // its index.
        m_WrapContentHelper = UIWrapContentHelper.Create(m_WrapContent);
        m_WrapContentHelper.OnRenderEvent = OnRenderWrapContent;

        EffectManager.Instance.CreateEffect(
            "UIEffect/" + SCALE_EFFECT_NAME,
            m_ScaleEffectPoint, 0, SCALE_EFFECT_NAME);

        // Content events are subscribed by hand here because the OnEnable listener is only
        // registered below. Start is likewise called directly to fill the panel once.
        HandleOnEnable(rootObj.name);
        Start();

        CEventManager.Instance.RegisterEvent<string>(EEventType.OnEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnDisable, HandleOnDisable);
    }

    void Start()
    {
        RefreshContent();
    }

    void HandleOnEnable(string str)
    {
        // Broadcasts carry an object name, and only those naming this panel's root go on to
        // subscribe or unsubscribe.
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent<long>(EEventType.RefreshJieYuanContent, RefreshContent);
        CEventManager.Instance.RegisterEvent(EEventType.RefreshJieYuanMoney, RefreshMoney);
        CEventManager.Instance.RegisterEvent(EEventType.DecomposeJieYuanSuccess, OnDecomposeSuccess);
        CEventManager.Instance.RegisterEvent<GC_DispatchEventList.GC_SearchFriend_Ret.GC_JieYuanLevelUp_Ret>(EEventType.LevelUpJieYuanSuccess, OnLevelUpSuccess);
        CEventManager.Instance.RegisterEvent(EEventType.RefreshJieYuanUIRedPoint, RefreshRedPoint);
    }

    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<long>(EEventType.RefreshJieYuanContent, RefreshContent);
        CEventManager.Instance.UnRegisterEvent(EEventType.RefreshJieYuanMoney, RefreshMoney);
        CEventManager.Instance.UnRegisterEvent(EEventType.DecomposeJieYuanSuccess, OnDecomposeSuccess);
        CEventManager.Instance.UnRegisterEvent<GC_DispatchEventList.GC_SearchFriend_Ret.GC_JieYuanLevelUp_Ret>(EEventType.LevelUpJieYuanSuccess, OnLevelUpSuccess);
        CEventManager.Instance.UnRegisterEvent(EEventType.RefreshJieYuanUIRedPoint, RefreshRedPoint);
    }

    /// <summary>
    /// Drops the content subscriptions as a matching disable would, then the enable and disable
    /// listeners themselves.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnDisable, HandleOnDisable);
    }

    /// <summary>
    /// Cover and lock label i show while the player level is below m_UnLockLevel[i]. Required
    /// levels above 370 are printed minus 370, so 380 prints 10 before the dictionary suffix, while
    /// 120 prints 120.
    /// </summary>
    void InitLockGo()
    {
        for (int i = 0; i < m_LockGo.Length; i++)
        {
            Int32 needLevel = JieYuanData.m_UnLockLevel[i];
            int myLevel = GameManager.gameManager.PlayerDataPool.AttrData.Level;
            m_LockGo[i].SetActive(myLevel < needLevel);
            m_LockLevelLabel[i].gameObject.SetActive(myLevel < needLevel);
            if (needLevel > 370)
            {
                m_LockLevelLabel[i].text = (needLevel - 370) + StrDictionary.GetClientDictionaryString("#{1663029}");
            }
            else
            {
                m_LockLevelLabel[i].text = needLevel + StrDictionary.GetClientDictionaryString("#{1663029}");
            }
        }
    }

    void InitEquipEffect()
    {
        // Destroying every child of each effect point removes both quality backdrops and equip
        // effects before they are rebuilt, and again when the panel closes.
        for (int i = 0; i < m_Effects.Length; i++)
        {
            NGUITools.DestroyChildren(m_Effects[i].transform);
        }
    }

    /// <summary>
    /// Label i appears once slot i is unlocked and takes the name of component i + 1; its Level
    /// child is filled by RefreshComponentLabel.
    /// </summary>
    void InitComponentLabel()
    {
        for (int i = 0; i < m_ComponentLabel.Length; i++)
        {
            Int32 needLevel = JieYuanData.m_UnLockLevel[i];
            int myLevel = GameManager.gameManager.PlayerDataPool.AttrData.Level;
            m_ComponentLabel[i].SetActive(myLevel >= needLevel);
            UILabel mName = m_ComponentLabel[i].transform.Find("Name").GetComponent<UILabel>();
            string name = JieYuanData.GetJieYuanComponentName((EJieYuanComponent)(i + 1));
            mName.text = name;
        }
    }

    /// <summary>
    /// 刷新解元界面
    /// </summary>
    /// <param name="guid"></param>
    void RefreshContent(long guid = 0)
    {
        // RefreshEquip must come before RefreshEquipRedPoints and RefreshComponentLabel, which
        // read the slot activeSelf it sets. A nonzero guid marks a just-equipped unit for the
        // equip effect.
        RefreshBag();
        RefreshEquip(guid);
        RefreshEquipRedPoints();
        RefreshCombatPower();
        RefreshRedPoint();
        RefreshMoney();
        RefreshComponentLabel();
    }

    void RefreshBag()
    {
        // The scroll is reset before the data is swapped, then all 60 rows are re-rendered.
        m_WrapContentHelper.ResetScroll();
        m_BagList = GetBagList();
        m_WrapContentHelper.Refresh(BAG_CAPACITY / BAG_COLUMNS);
    }

    void RefreshEquip(long guid = 0)
    {
        // All slots are hidden and all effects cleared first, so a slot shows only when an
        // equipped unit has its component. A later unit with the same component overwrites an
        // earlier one in that slot.
        m_EquipList = GetEquipList();
        for (int i = 0; i < m_Equip.Length; i++)
        {
            m_Equip[i].rootObj.SetActive(false);
        }
        InitEquipEffect();
        for (int i = 0; i < m_EquipList.Count; i++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit unit = m_EquipList[i];
            if (unit != null)
            {
                Tab_JieYuanBase jieyuanBase = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(unit.Id);
                if (jieyuanBase != null)
                {
                    int mComponent = jieyuanBase.Component;
                    if (mComponent >= (int)EJieYuanComponent.XinBi && mComponent < (int)EJieYuanComponent.Max)
                    {
                        JieYuanItemCtrl itemCtrl = null;
                        GameObject itemEffect = null;
                        // Component value c fills slot c - 1; values outside the XinBi to Max
                        // range were skipped by the check above.
                        itemCtrl = m_Equip[mComponent - 1];
                        itemEffect = m_Effects[mComponent - 1];
                        if (itemCtrl != null)
                        {
                            // The slot object is renamed to the unit's table id.
                            itemCtrl.rootObj.name = unit.Id.ToString();
                            itemCtrl.rootObj.SetActive(true);
                            itemCtrl.ChangeItem(unit, false, true);
                            itemCtrl.ShowNewTitle(false);
                            itemCtrl.SetLevelLabel(string.Empty);
                        }
                        if (itemEffect != null)
                        {
                            // 创建特效
                            CreateEffect((EJieYuanComponent)jieyuanBase.Component, (EEquipQuality)jieyuanBase.Quality, itemEffect);

                            // 穿戴装备，特效
                            if (!isFirstOpenUI && guid != 0 && unit.Guid == guid)
                            {
                                EffectManager.Instance.CreateEffect(
                                    "UIEffect/" + EQUIP_EFFECT_NAME,
                                    itemEffect, 0, EQUIP_EFFECT_NAME, 1000);
                            }
                        }
                    }
                }
            }
        }
        if (isFirstOpenUI)
        {
            isFirstOpenUI = false;
        }
    }

    void RefreshCombatPower()
    {
        m_CombatPowerLabel.text = JieYuanData.GetTotalCombatPowerByEquip().ToString();
    }

    void RefreshRedPoint()
    {
        m_LevelUpBtnRedPoint.SetActive(JieYuanData.CheckLevelUpBtnRedPoint());
        m_JieSoulRedPoint.SetActive(GameManager.gameManager.PlayerDataPool.JieSoulStoneData.CanShowRedPoint());
    }

    void RefreshMoney()
    {
        int money = GameManager.gameManager.PlayerDataPool.Money.GetMoney_JieYuanPoint();
        m_MoneyCount = money;
        m_MoneyLabel.text = m_MoneyCount.ToString();
    }

    /// <summary>
    /// 刷新装备红点
    /// </summary>
    void RefreshEquipRedPoints()
    {
        for (int i = 0; i < m_EquipRedPoints.Length; i++)
        {
            m_EquipRedPoints[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < m_Equip.Length; i++)
        {
            if (!m_Equip[i].rootObj.activeSelf)
            {
                if (JieYuanData.FindItemByComponetInBag((EJieYuanComponent)(i + 1)))
                {
                    m_EquipRedPoints[i].SetActive(true);
                }
            }
        }
    }

    void RefreshComponentLabel()
    {
        for (int i = 0; i < m_Equip.Length; i++)
        {
            UILabel mLevel = m_ComponentLabel[i].transform.Find("Level").GetComponent<UILabel>();
            if (m_Equip[i].rootObj.activeSelf)
            {
                int mLevelValue = JieYuanData.GetJieYuanStrengthenLevel(i + 1);
                mLevel.text = string.Format("Lv.{0}", mLevelValue);
            }
            else
            {
                string name = JieYuanData.GetJieYuanComponentTypeName((EJieYuanComponent)(i + 1));
                mLevel.text = string.Format("{0}", name);
            }

        }
    }

    /// <summary>
    /// Updates one component's Level label after a level-up: component 3 updates
    /// m_ComponentLabel[2], and values outside 1 to 10 are ignored.
    /// </summary>
    void UpdateComponentLevel(int nComponent)
    {
        int idx = nComponent - 1;
        if (idx < 0 || idx >= m_ComponentLabel.Length)
            return;

        GameObject mComponetnLabel = m_ComponentLabel[idx];
        if (mComponetnLabel != null)
        {
            UILabel mLevel = mComponetnLabel.transform.Find("Level").GetComponent<UILabel>();
            int mLevelValue = JieYuanData.GetJieYuanStrengthenLevel(nComponent);
            mLevel.text = string.Format("Lv.{0}", mLevelValue);
        }
    }

    /// <summary>
    /// Picks a backdrop effect by component group and quality. Each quality maps to the constant
    /// named one color higher, e.g. GREEN to FAYUAN_BLUE and ORANGE to FAYUAN_RED. The
    /// six-component group covers GREEN to ORANGE, the three-component group BLUE to ORANGE and
    /// XinBi PURPLE to ORANGE; any other pair creates nothing.
    /// </summary>
    void CreateEffect(EJieYuanComponent nComponent, EEquipQuality nQuality, GameObject nEffectPoint)
    {
        switch (nComponent)
        {
            case EJieYuanComponent.HuoFu:
            case EJieYuanComponent.GanGai:
            case EJieYuanComponent.YuePiao:
            case EJieYuanComponent.HuangJin:
            case EJieYuanComponent.ZhaiLou:
            case EJieYuanComponent.DuFan:
                {
                    switch (nQuality)
                    {
                        case EEquipQuality.GREEN:
                            {
                                EffectManager.Instance.CreateEffect(
                                    "UIEffect/" + FAYUAN_BLUE,
                                    nEffectPoint, 0, FAYUAN_BLUE);
                            }
                            break;
                        case EEquipQuality.BLUE:
                            {
                                EffectManager.Instance.CreateEffect(
                                    "UIEffect/" + FAYUAN_PURPLE,
                                    nEffectPoint, 0, FAYUAN_PURPLE);
                            }
                            break;
                        case EEquipQuality.PURPLE:
                            {
                                EffectManager.Instance.CreateEffect(
                                    "UIEffect/" + FAYUAN_ORANGE,
                                    nEffectPoint, 0, FAYUAN_ORANGE);
                            }
                            break;
                        case EEquipQuality.ORANGE:
                            {
                                EffectManager.Instance.CreateEffect(
                                    "UIEffect/" + FAYUAN_RED,
                                    nEffectPoint, 0, FAYUAN_RED);
                            }
                            break;
                    }
                }
                break;
            case EJieYuanComponent.DingJi:
            case EJieYuanComponent.QuePao:
            case EJieYuanComponent.MeiHuai:
                {
                    switch (nQuality)
                    {
                        case EEquipQuality.BLUE:
                            {
                                EffectManager.Instance.CreateEffect(
                                    "UIEffect/" + TIANXIN_PURPLE,
                                    nEffectPoint, 0, TIANXIN_PURPLE);
                            }
                            break;
                        case EEquipQuality.PURPLE:
                            {
                                EffectManager.Instance.CreateEffect(
                                    "UIEffect/" + TIANXIN_ORANGE,
                                    nEffectPoint, 0, TIANXIN_ORANGE);
                            }
                            break;
                        case EEquipQuality.ORANGE:
                            {
                                EffectManager.Instance.CreateEffect(
                                    "UIEffect/" + TIANXIN_RED,
                                    nEffectPoint, 0, TIANXIN_RED);
                            }
                            break;
                    }
                }
                break;
            case EJieYuanComponent.XinBi:
                {
                    switch (nQuality)
                    {
                        case EEquipQuality.PURPLE:
                            {
                                EffectManager.Instance.CreateEffect(
                                    "UIEffect/" + JIEXIN_ORANGE,
                                    nEffectPoint, 0, JIEXIN_ORANGE);
                            }
                            break;
                        case EEquipQuality.ORANGE:
                            {
                                EffectManager.Instance.CreateEffect(
                                    "UIEffect/" + JIEXIN_RED,
                                    nEffectPoint, 0, JIEXIN_RED);
                            }
                            break;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// 获取背包装备需要显示的数据列表
    /// </summary>
    List<List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit>> GetBagList()
    {
        // The bag is copied before sorting so JieYuanData.BagList keeps its own order. Ten units
        // with four columns give rows of 4, 4 and 2, and an empty bag gives no rows.
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit> lst = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit>();
        lst.AddRange(JieYuanData.BagList);
        lst.Sort(JieYuanData.CompareTo);
        // 获取总行数
        int totalRow = lst.Count / BAG_COLUMNS;
        int remainder = lst.Count % BAG_COLUMNS;
        List<List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit>> returnList = new List<List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit>>();
        for (int i = 0; i < totalRow; i++)
        {
            List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit> tempList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit>();
            for (int j = 0; j < BAG_COLUMNS; j++)
            {
                tempList.Add(lst[i * BAG_COLUMNS + j]);
            }
            returnList.Add(tempList);
        }
        if (remainder > 0)
        {
            List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit> tempList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit>();
            for (int i = 0; i < remainder; i++)
            {
                tempList.Add(lst[totalRow * BAG_COLUMNS + i]);
            }
            returnList.Add(tempList);
        }

        return returnList;
    }

    /// <summary>
    /// 获取穿戴的装备
    /// </summary>
    List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit> GetEquipList()
    {
        // A new list holding the equipped units, so reassigning m_EquipList never changes
        // JieYuanData.EquipList's membership.
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit> lst = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit>();
        lst.AddRange(JieYuanData.EquipList);
        return lst;
    }

    void OnRenderWrapContent(GameObject vObj, int nIndex)
    {
        if (vObj == null)
        {
            return;
        }
        // A row within the data fills its cells left to right and clears cells past its count with
        // a null item. Rows past the data clear all four cells, so reused row objects never keep
        // stale items. Each row object needs at least BAG_COLUMNS children.
        if (nIndex < m_BagList.Count)
        {
            vObj.SetActive(true);
            List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit> unitList = m_BagList[nIndex];
            if (unitList != null)
            {
                for (int j = 0; j < BAG_COLUMNS; j++)
                {
                    GameObject go = vObj.transform.GetChild(j).gameObject;
                    JieYuanItemCtrl jieYuanItemCtrl = CheckAndAddComp<JieYuanItemCtrl>(go);
                    go.SetActive(true);
                    if (j < unitList.Count)
                    {
                        GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit unit = unitList[j];
                        if (unit != null)
                        {
                            jieYuanItemCtrl.rootObj.GetComponent<UIButton>().onClick.Clear();
                            jieYuanItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(jieYuanItemCtrl.BtnOnClick));
                            jieYuanItemCtrl.ChangeItem(unit, true, true);
                            // The better effect shows only when the unit's component slot is
                            // unlocked for the player and CheckEquip returns false. Locked or
                            // out-of-range components never show it.
                            int mJieYuanComponent = JieYuanData.GetJieYuanComponent(unit);
                            if (mJieYuanComponent >= (int)EJieYuanComponent.XinBi && mJieYuanComponent < (int)EJieYuanComponent.Max)
                            {
                                int myLevel = GameManager.gameManager.PlayerDataPool.AttrData.Level;
                                Int32 needLevel = JieYuanData.m_UnLockLevel[mJieYuanComponent - 1];
                                if (myLevel >= needLevel)
                                {
                                    jieYuanItemCtrl.ShowBetterEffect(!JieYuanData.CheckEquip(unit));
                                }
                                else
                                {
                                    jieYuanItemCtrl.ShowBetterEffect(false);
                                }
                            }
                            else
                            {
                                jieYuanItemCtrl.ShowBetterEffect(false);
                            }
                        }
                    }
                    else
                    {
                        jieYuanItemCtrl.ChangeItem(null, true, true);
                        jieYuanItemCtrl.ShowBetterEffect(false);
                    }
                }
            }
        }
        else
        {
            vObj.SetActive(true);
            for (int j = 0; j < BAG_COLUMNS; j++)
            {
                GameObject go = vObj.transform.GetChild(j).gameObject;
                JieYuanItemCtrl jieYuanItemCtrl = CheckAndAddComp<JieYuanItemCtrl>(go);
                go.SetActive(true);
                jieYuanItemCtrl.ChangeItem(null, true, true);
                jieYuanItemCtrl.ShowBetterEffect(false);
            }
        }
    }

    /// <summary>
    /// 升级成功
    /// </summary>
    void OnLevelUpSuccess(GC_DispatchEventList.GC_SearchFriend_Ret.GC_JieYuanLevelUp_Ret vMsg = null)
    {
        // Only the level-up red point and the changed component's label are updated here, not the
        // whole panel.
        m_LevelUpBtnRedPoint.SetActive(JieYuanData.CheckLevelUpBtnRedPoint());
        if (vMsg != null)
        {
            UpdateComponentLevel(vMsg.Component);
        }
    }

    /// <summary>
    /// 分解成功
    /// </summary>
    void OnDecomposeSuccess()
    {
        // Plays the decompose effect at its point with 2000 as the last argument.
        EffectManager.Instance.CreateEffect(
            "UIEffect/" + DECOMPOSE_EFFECT_NAME,
            m_DecomposeEffectPoint, 0, DECOMPOSE_EFFECT_NAME, 2000);
    }

    // ------------------以下是按钮事件------------------

    /// <summary>
    /// 关闭按钮事件
    /// </summary>
    public void OnCloseBtnClick()
    {
        // Slot effects are cleared and CG_RefreshJieYuanNewStat_Ask is sent to the server before
        // panel 408 closes.
        InitEquipEffect();
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_RefreshJieYuanNewStat_Ask msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RefreshJieYuanNewStat_Ask();
        NetworkSystem.Instance.SendMessage(msg);
        UIManager.CloseUI(408);
    }

    /// <summary>
    /// 帮助按钮事件
    /// </summary>
    public void OnHelpBtnClick()
    {
        // The dictionary text holds literal backslash-n pairs, which Replace turns into real line
        // breaks for the tips box.
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{25502}").Replace("\\n", "\n"),
            StrDictionary.GetClientDictionaryString("#{25501}"), NGUIText.Alignment.Left);
    }

    /// <summary>
    /// 解元方案按钮事件
    /// </summary>
    public void OnSuitBtnClick()
    {
        // This and the handlers below each open a panel by its id through UIManager.ShowUI.
        UIManager.ShowUI(414);
    }

    /// <summary>
    /// 解元分解界面按钮事件
    /// </summary>
    public void OnDecomposeBtnClick()
    {
        UIManager.ShowUI(412);
    }

    /// <summary>
    /// 解元升级按钮事件
    /// </summary>
    public void OnLevelUpBtnClick()
    {
        UIManager.ShowUI(413);
    }

    /// <summary>
    /// 解魂按钮事件
    /// </summary>
    public void OnJieSoulBtnClick()
    {
        UIManager.ShowUI(415);
    }

    public void OnLevelUpInfoBtnClick()
    {
        UIManager.ShowUI(421);
    }

    public void OnAttrInfoBtnClick()
    {
        UIManager.ShowUI(420);
    }
}
