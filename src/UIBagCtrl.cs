/*
 * Runs the backpack window. It binds its widgets from an AttributeList by fixed index and clones
 * one slot control per unit of backpack capacity. Each time the active tab changes (all,
 * equipment, decompose, warehouse) it refills those slots from the backpack list. Awake wires
 * everything, shows the all-items tab and subscribes to the window's enable and disable notices;
 * HandleOnEnable then subscribes to backpack, equip, add and split events, whose handlers patch
 * single slots in place rather than rebuild the grid. _ALLChildList, _LockChildList, _LockedCount,
 * m_AddCount and m_TabType are the state these handlers share. Decomposing copies grid items into
 * the children of DecomposeList and greys the source slot, while unlocking turns a clicked lock
 * into a slot count and asks the main player object to grow the backpack.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Games;
using Games.Chat;
using Games.Item;
using Games.LogicObj;
using Shark;

/// <summary>
/// The rootObj and rootTransform used throughout belong to ComponentBase; every widget field below
/// is reassigned from the root's AttributeList in InitAttr, so values set in the inspector do not
/// survive Awake.
/// </summary>
public class UIBagCtrl : ComponentBase
{
    /// <summary>
    /// All public widget references are filled by InitAttr from AttributeList.m_lstGameObj at fixed
    /// indices and nulled again in Dispose, so reordering that list in the prefab means updating
    /// both InitAttr and these fields together.
    /// </summary>
    public GameObject MainPlayerShow = null;            //人物展示面板
    public GameObject ResolveItemPanel = null;            //分解面板
    public GameObject WarehousePanel = null;            //仓库面板
    public GameObject ItemObj = null;                    //物品对象
    public UIScrollView BagItemScrollView = null;        //物品滚动条
    public UIGrid BagItemTableContainer = null;            //物品表格容器
    public WrapScrollViewContent WrapSVContent = null;  //自动回收滚动容器
    public Transform DecomposeList = null;                //分解列表显示位置
    public UILabel _BackpackCapacity = null;            //背包容量
    public GameObject DecomposeSettingPanel = null;        //分解设置面板
    public Transform ToggleList = null;                    //选择列表
    public UILabel DecomposeSettingLabel = null;        //分解设置描述
    public UILabel DecomposeDesc = null;                //分解描述

    public WarehouseUILogic WarehouseLogic = null;        //仓库逻辑模块
    public GameObject UnLockPanel = null;                //解锁格子面板
    public UILabel AddCountLabel = null;                //添加格子数目
    public UIItemCtrl AddItemCtrl = null;                //增加格子物品显示
    public UILabel UnLockDesc = null;                    //解锁格子描述
    public Transform AllItemTab = null;//全部物品标签
    public Transform EquipmentTab = null;//装备物品标签
    public Transform MaterialTab = null;//材料物品标签
    public Transform ResolveTab = null;//分解物品标签
    public Transform WarehouseTab = null;//仓库标签

    /// <summary>
    /// The sell button is visible only on the all-items tab; every other tab switch hides it.
    /// </summary>
    public GameObject m_SellBtn = null;
    public GameObject m_StarEffect = null;
    /// <summary>
    /// Start clones m_GoldItem under m_ParentForGoldItem and then configures the UIMoneyOpt found
    /// under that parent.
    /// </summary>
    public GameObject m_GoldItem = null;
    public GameObject m_ParentForGoldItem = null; 

    /// <summary>
    /// Both objects are handed to every cloned slot in SyncCreateItemObj, so they must be assigned
    /// before the first slot is created, which InitAttr does.
    /// </summary>
    GameObject m_ItemTitle = null;//  item标题 
    GameObject m_Effect = null;

    /// <summary>
    /// Acts as the row width in the lock arithmetic of ToAdjustItemCapacity,
    /// OnClickLockedItemToAddCapacity and CloseLockItemSelect; InitAttr forces it back to 5,
    /// overriding any serialized value.
    /// </summary>
    public int LineCount = 5;

    /// <summary>
    /// Looked up from the object manager on every access and never cached, so it always reflects
    /// the current main player.
    /// </summary>
    Obj_MainPlayer m_ObjMP
    {
        get{ return Singleton<ObjManager>.Instance.MainPlayer;}
    }
    /// <summary>
    /// Both containers are read from the player data pool on every access, so slot refreshes always
    /// see the latest server-driven contents.
    /// </summary>
    CItemContainer BackPack
    {
        get { return GameManager.gameManager.PlayerDataPool.BackPack; }
    }

    CItemContainer EquipPack
    {
        get { return GameManager.gameManager.PlayerDataPool.EquipPack; }
    }

    [NonSerialized]
    List<UIItemCtrl> _ALLChildList = null;//itemobj子物体对象

    [NonSerialized]
    List<GameObject> _LockChildList = null;//itemobj子锁定物品列表

    [HideInInspector]
    int _ChildListCount = 0;   //子物体对象的个数

    [HideInInspector]
    int _LockListCount = 0;   //子物体对象锁定的个数

    [HideInInspector]
    int _LockedCount = 0;//子物体对象的锁的个数

    [HideInInspector]
    bool _IsAllMode = true;//是显示全部分页逻辑

    /// <summary>
    /// Number of slots the pending unlock would add, computed on a lock click and reused by the
    /// unlock panel, the confirmation, AddBackPack and CloseLockItemSelect until the next lock
    /// click.
    /// </summary>
    int m_AddCount = 0;
    TabType m_TabType = TabType.AllItemTab;//种类类型，默认全部

    /// <summary>
    /// Slot names are item_title plus a three-digit index; lock objects are recognised by
    /// lock_flag, and names are split on split_flag with the parts indexed by SplitStringType.
    /// </summary>
    private string item_title = "Item_";
    private string lock_flag = "Lock";
    private char split_flag = '_';

    /// <summary>
    /// The enum has no material entry; the material button is wired to SwitchAllItemTab in
    /// InitAttr.
    /// </summary>
    private enum TabType
    {
        InvalidTab = -1,
        AllItemTab = 0,
        EquipmentTab = 1,
        ResolveTab = 2,
        WarehouseTab = 3,
    }

    /// <summary>
    /// Set by OnShowItem and consumed by ToShowAllChildItems, which clicks the matching slot once
    /// and then clears it.
    /// </summary>
    CItem vNeedShowItem = null;

    /// <summary>
    /// Positions of the parts in a name split on split_flag; only ItemNumber is read here, so a
    /// lock whose name splits into parts with "12" at position 1 is treated as lock index 12.
    /// </summary>
    private enum SplitStringType
    {
        ItemTitle = 0,
        ItemNumber,
        ItemClass,
        ItemSubClass,
        ItemQuality,
        ItemLevel,
        ItemId,
        ItemGuid,
    }

    /// <summary>
    /// Cooldown for the sort button, checked in OnClickClearUpItems; InitAttr replaces this
    /// instance.
    /// </summary>
    private ClientTimer sortTimer = new ClientTimer();

    /// <summary>
    /// InitAttr has to run first because every later step reads the fields and lists it creates.
    /// </summary>
    public override void Awake()
    {
        InitAttr();
        MainPlayerShow.SetActive(true);
        ResolveItemPanel.SetActive(false);
        WarehousePanel.SetActive(false);

        // 生成物品
        _ChildListCount = 0;
        // Only lock children that already exist in the prefab are scanned, because no slot clones
        // have been added yet at this point.
        Transform itemTrans = BagItemTableContainer.transform;
        int nChildCount = itemTrans.childCount;
        for (int i = 0; i < nChildCount; ++i)
        {
            GameObject obj = itemTrans.GetChild(i).gameObject;
            if (obj.name.Contains(lock_flag))
            {
                _LockChildList.Add(obj);
                ++_LockListCount;
            }
        }
        // With _ChildListCount at zero this creates one slot for every unit of current backpack
        // capacity.
        SyncCreateItemObj(BackPack.ContainerSize);
        m_AddCount = 0;
        //立刻就能排序
        sortTimer.ResetTime(Time.time - 5, 5);
        // 初始化准备分解的物品
        InitResolveItemList();

        // 分解描述
        UIManager.SetLabel(DecomposeDesc, StrDictionary.GetClientDictionaryString("#{11652}"));
        // Every lock routes clicks to the unlock flow, which reads the lock index from the
        // object's name.
        for (int i = 0; i < _LockChildList.Count; ++i)
        {
            UIEventListener.Get(_LockChildList[i]).onClick = OnClickLockedItemToAddCapacity;
        }

        // Subscribing straight away with the root's own name means the data events are live at
        // once, without waiting for the first enable notice; Start is then called directly to show
        // the first tab.
        HandleOnEnable(rootObj.name);
        Start();

        //分支界面激活和隐藏的监听
        CEventManager.Instance.RegisterEvent<string>(EEventType.EET_BagItemManageOnEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.EET_BagItemManageOnDisable, HandleOnDisable);
    }

    /// <summary>
    /// Drops the data subscriptions before anything is nulled, then clears button handlers, then
    /// removes the enable and disable subscriptions that Awake added.
    /// </summary>
    public override void Dispose()
    {
        // 由于CEventManager的机制是持有对象类型引用，如果这个不重置则会引发内存泄漏
        HandleOnDisable(rootObj.name);

        MainPlayerShow = null;
        ResolveItemPanel = null;
        WarehousePanel = null;
        ItemObj = null;
        BagItemScrollView = null;
        BagItemTableContainer = null;
        WrapSVContent = null;
        DecomposeList = null;
        _BackpackCapacity = null;
        DecomposeSettingPanel = null;
        ToggleList = null;
        DecomposeSettingLabel = null;
        DecomposeDesc = null;

        WarehouseLogic = null;
        UnLockPanel = null;
        AddCountLabel = null;
        AddItemCtrl = null;
        UnLockDesc = null;
        AllItemTab = null;
        EquipmentTab = null;
        MaterialTab = null;
        ResolveTab = null;
        WarehouseTab = null;

        m_SellBtn = null;
        m_StarEffect = null;
        m_GoldItem = null;
        m_ParentForGoldItem = null;
        m_ItemTitle = null;
        m_Effect = null;

        //锁定的位置
        AttributeList tAttributeList = rootTransform.GetComponent<AttributeList>() as AttributeList;
        for (int i = 0; i < tAttributeList.m_lstUIButton.Count; ++i)
        {
            UIButton tUIButton = tAttributeList.m_lstUIButton[i];
            if (tUIButton != null)
            {
                tUIButton.onClick.Clear();
            }
        }

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.EET_BagItemManageOnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.EET_BagItemManageOnDisable, HandleOnDisable);
    }

    /// <summary>
    /// Maps AttributeList.m_lstGameObj indices 0 to 29 (index 9 is skipped) and m_lstUIButton
    /// indices 0 to 16 onto fields and handlers; the prefab lists must keep this order.
    /// </summary>
    private void InitAttr()
    {
        // 副本方便美术给item集应取的名字
        item_title = "Item_";
        lock_flag = "Lock";
        split_flag = '_';

        AttributeList tAttributeList = rootTransform.GetComponent<AttributeList>() as AttributeList;
        //mainplayer, 人物展示面板
        MainPlayerShow = tAttributeList.m_lstGameObj[0];
        this.CheckAndAddComp<MainPlayerShowRoot>(MainPlayerShow);
        //ResolveItemPanel分解面板
        ResolveItemPanel = tAttributeList.m_lstGameObj[1];
        //WarehousePanel仓库面板
        WarehousePanel = tAttributeList.m_lstGameObj[2];
        //ItemObj背包格子的原型
        ItemObj = tAttributeList.m_lstGameObj[3];

        //BagItemScrollView滚动条
        BagItemScrollView = tAttributeList.m_lstGameObj[4].GetComponent<UIScrollView>();
        //BagItemTableContainer 物品格子表格
        BagItemTableContainer = tAttributeList.m_lstGameObj[5].GetComponent<UIGrid>();
        //WrapSVContent自动回收滚动容器
        WrapSVContent = this.CheckAndAddComp<WrapScrollViewContent>(tAttributeList.m_lstGameObj[6]);
        // The wrap container gets the same name prefix that GetItemNameById puts on each slot.
        WrapSVContent.Init(72, item_title);
        LineCount = 5;
        //DecomposeList, 分解格子的列表
        DecomposeList = tAttributeList.m_lstGameObj[7].transform;
        //BackCapacity 背包容量显示
        _BackpackCapacity = tAttributeList.m_lstGameObj[8].GetComponent<UILabel>();
        //DecomposeSettingPanel, 分解设置面板
        DecomposeSettingPanel = tAttributeList.m_lstGameObj[10];
        //ToggleList, 选择列表
        ToggleList = tAttributeList.m_lstGameObj[11].transform;
        //DecomposeSettingLabel, 分解设置描述
        DecomposeSettingLabel = tAttributeList.m_lstGameObj[12].GetComponent<UILabel>();
        //DecomposeDesc, 分解描述
        DecomposeDesc = tAttributeList.m_lstGameObj[13].GetComponent<UILabel>();

        //WarehouseLogic, 仓库逻辑模块
        WarehouseLogic = this.CheckAndAddComp<WarehouseUILogic>(tAttributeList.m_lstGameObj[14]);
        //UnLockPanel, 解锁格子面板
        UnLockPanel = tAttributeList.m_lstGameObj[15];
        //AddCountLabel, 添加格子数目
        AddCountLabel = tAttributeList.m_lstGameObj[16].GetComponent<UILabel>();
        //AddItemCtrl, 增加格子物品显示
        AddItemCtrl = this.CheckAndAddComp<UIItemCtrl>(tAttributeList.m_lstGameObj[17]);

        AddItemCtrl.SetParam(false, true);
        AddItemCtrl.SetDefaultButtonClick();

        //UnLockDesc, 解锁格子描述
        UnLockDesc = tAttributeList.m_lstGameObj[18].GetComponent<UILabel>();

        //标签
        AllItemTab = tAttributeList.m_lstGameObj[19].transform;
        EquipmentTab = tAttributeList.m_lstGameObj[20].transform;
        MaterialTab = tAttributeList.m_lstGameObj[21].transform;
        ResolveTab = tAttributeList.m_lstGameObj[22].transform;
        WarehouseTab = tAttributeList.m_lstGameObj[23].transform;

        m_SellBtn = tAttributeList.m_lstGameObj[24];
        m_StarEffect = tAttributeList.m_lstGameObj[25];
        m_GoldItem = tAttributeList.m_lstGameObj[26];
        m_ParentForGoldItem = tAttributeList.m_lstGameObj[27];

        // The lists are recreated and the counters zeroed here, so any collection or slot creation
        // must come after this method.
        _ALLChildList = new List<UIItemCtrl>();
        _LockChildList = new List<GameObject>();
        _ChildListCount = 0;
        _LockListCount = 0;
        _LockedCount = 0;
        _IsAllMode = true;

        sortTimer = new ClientTimer();

        //锁定的位置
        for (int i = 0; i < tAttributeList.m_lstUIButton.Count; ++i)
        {
            UIButton tUIButton = tAttributeList.m_lstUIButton[i];
            if (tUIButton != null)
            {
                tUIButton.onClick.Clear();
            }
        }
        // Buttons 0 and 3 both open the all-items tab; the order of these additions must follow
        // the prefab's button list.
        EventDelegate.Add(tAttributeList.m_lstUIButton[0].onClick, SwitchAllItemTab);
        EventDelegate.Add(tAttributeList.m_lstUIButton[1].onClick, SwitchEquipmentTab);
        EventDelegate.Add(tAttributeList.m_lstUIButton[2].onClick, SwitchWarehouseTab);
        EventDelegate.Add(tAttributeList.m_lstUIButton[3].onClick, SwitchAllItemTab);
        EventDelegate.Add(tAttributeList.m_lstUIButton[4].onClick, SwitchResolveTab);
        EventDelegate.Add(tAttributeList.m_lstUIButton[5].onClick, OnClickCloseBackPack);
        EventDelegate.Add(tAttributeList.m_lstUIButton[6].onClick, OnClickClearUpItems);
        EventDelegate.Add(tAttributeList.m_lstUIButton[7].onClick, OnAutoBtnClick);
        EventDelegate.Add(tAttributeList.m_lstUIButton[8].onClick, OnDecomposeBtnClick);
        EventDelegate.Add(tAttributeList.m_lstUIButton[9].onClick, OnAutoSettingBtnClick);
        EventDelegate.Add(tAttributeList.m_lstUIButton[10].onClick, OnDecomposeSettingOkBtnCLick);
        EventDelegate.Add(tAttributeList.m_lstUIButton[11].onClick, OnUnLockBtnClick);
        EventDelegate.Add(tAttributeList.m_lstUIButton[12].onClick, OnCloseUnLockPanelBtnClick);
        EventDelegate.Add(tAttributeList.m_lstUIButton[13].onClick, OnClickStrengthen);
        EventDelegate.Add(tAttributeList.m_lstUIButton[14].onClick, OnClickStarAttribute);
        EventDelegate.Add(tAttributeList.m_lstUIButton[15].onClick, OnDecomposeSettingCancleBtnClick);
        EventDelegate.Add(tAttributeList.m_lstUIButton[16].onClick, SellBtnOnClick);

        // Assigned at the end of InitAttr but still before SyncCreateItemObj in Awake, which
        // passes them to each new slot.
        m_ItemTitle = tAttributeList.m_lstGameObj[28];
        m_Effect = tAttributeList.m_lstGameObj[29];
    }

    /// <summary>
    /// Shows the all-items tab, adds the money display, then repositions the grid one frame later
    /// through a coroutine.
    /// </summary>
    private void Start()
    {
        ShowFinishUIBag();
        NGUITools.AddChild(m_ParentForGoldItem, m_GoldItem);
        m_ParentForGoldItem.transform.GetComponentInChildren<UIMoneyOpt>().InitBtn(MONEYTYPE.MT_BIND_CASH, MONEYTYPE.MT_BIND_TOKEN,
                                                                                    MONEYTYPE.MT_CASH, MONEYTYPE.MT_INVALID);
        AddAndProcessCoroutine(ResetBagPosition());
    }

    /// <summary>
    /// 为了解决自动分解的一个bug，暂时的解决方法，显示层延迟一帧，new UIPanel.UpDateNeedComponent之前
    /// </summary>
    IEnumerator ResetBagPosition()
    {
        yield return null;
        Reposition();
    }
    private void ShowPropsCompoundMsgBox(int itemId, string title, string content)
    {
    }

    #region 回收物品成功返回调用
    /// <summary>
    /// Opens the result window and fires the item to it only from the open callback, so the window
    /// exists when the event arrives; the success flag is ignored.
    /// </summary>
    private void ShowDecomposeMsgBox(CItem vCItem)//回收成功调用显示物品
    {
        UIManager.ShowUI(UIInfo.ResolveResultNew, delegate(bool bSuccess, object[] param) {
            CEventManager.Instance.FireEvent(EEventType.EET_OnShowResolveResultNew, vCItem);
        });
    }
    #endregion
    #region 锚点切换
    //激活分支UI的时候监听
    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent(EEventType.EET_BackPackUpdateItem, UpdateBagSize);
        CEventManager.Instance.RegisterEvent<long, int>(EEventType.EET_BackPackItemDeleteItem, OnDeleteItem);
        CEventManager.Instance.RegisterEvent(EEventType.EET_BackPackUpdateCapacity, UpdateAddBackPackCapacity);
        CEventManager.Instance.RegisterEvent<long>(EEventType.EET_EquipItemEquiped, UpdateEquipedEquip);
        CEventManager.Instance.RegisterEvent<long, long>(EEventType.EET_EquipItemUnEquip, UpdateEquipAndUnEquip);
        CEventManager.Instance.RegisterEvent<CItem>(EEventType.EET_ItemoOfEquipItemUnEquip, UpdateUnEquiped);                     //卸装备
        CEventManager.Instance.RegisterEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem>, List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem>>(EEventType.EET_AddItem, OnAddItem);
        CEventManager.Instance.RegisterEvent<int>(EEventType.EET_ClearUpItems, ClearUpItems);
        CEventManager.Instance.RegisterEvent<int, string, string>(EEventType.EET_ShowPropsCompoundMsgBox, ShowPropsCompoundMsgBox); // 显示合成宝石信息
        CEventManager.Instance.RegisterEvent<CItem>(EEventType.EET_ShowDecomposeMsgBox, ShowDecomposeMsgBox);//分解返回调用
        CEventManager.Instance.RegisterEvent<long, int, long>(EEventType.EET_OnSplitItem, OnSplitItem);//拆分物品
        CEventManager.Instance.RegisterEvent<Games.Item.CItem>(EEventType.EET_ShowItem, OnShowItem);//显示物品
    }
    /// <summary>
    /// //隐藏的时候监听
    /// </summary>
    /// <param name="str"></param>
    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str)) return;

        CEventManager.Instance.UnRegisterEvent(EEventType.EET_BackPackUpdateItem, UpdateBagSize);
        CEventManager.Instance.UnRegisterEvent<long, int>(EEventType.EET_BackPackItemDeleteItem, OnDeleteItem);     //删除物品
        CEventManager.Instance.UnRegisterEvent(EEventType.EET_BackPackUpdateCapacity, UpdateAddBackPackCapacity);//格子数量增加
        CEventManager.Instance.UnRegisterEvent<long>(EEventType.EET_EquipItemEquiped, UpdateEquipedEquip);//物品装备到背包
        CEventManager.Instance.UnRegisterEvent<long, long>(EEventType.EET_EquipItemUnEquip, UpdateEquipAndUnEquip);//物品背包相互装备
        CEventManager.Instance.UnRegisterEvent<CItem>(EEventType.EET_ItemoOfEquipItemUnEquip, UpdateUnEquiped);                     //卸装备
        CEventManager.Instance.UnRegisterEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem>, List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem>>(EEventType.EET_AddItem, OnAddItem);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.EET_ClearUpItems, ClearUpItems);
        CEventManager.Instance.UnRegisterEvent<int, string, string>(EEventType.EET_ShowPropsCompoundMsgBox, ShowPropsCompoundMsgBox); // 显示合成宝石信息
        CEventManager.Instance.UnRegisterEvent<long, int, long>(EEventType.EET_OnSplitItem, OnSplitItem);

        CEventManager.Instance.UnRegisterEvent<CItem>(EEventType.EET_ShowDecomposeMsgBox, ShowDecomposeMsgBox);
        CEventManager.Instance.UnRegisterEvent<Games.Item.CItem>(EEventType.EET_ShowItem, OnShowItem);

        GameManager.gameManager.PlayerDataPool.AutoEquip.RemoveLookEquip();
    }
    /// <summary>
    /// 点击所有物品选项卡_0
    /// </summary>
    public void SwitchAllItemTab()
    {
        m_SellBtn.SetActive(true);
        ClearAllDecompose();
        m_TabType = TabType.AllItemTab;
        GotoOffTab(m_TabType);
        MainPlayerShow.SetActive(true);
        ToSwitchChildItems(m_TabType);
        _IsAllMode = true;
        SetAllTabFalse();
        SetTabActive(AllItemTab, true);
    }

    /// <summary>
    /// 点击装备_1
    /// </summary>
    public void SwitchEquipmentTab()
    {
        m_SellBtn.SetActive(false);
        ClearAllDecompose();
        m_TabType = TabType.EquipmentTab;
        GotoOffTab(m_TabType);
        MainPlayerShow.SetActive(true);
        ToSwitchChildItems(m_TabType);
        _IsAllMode = false;
        SetAllTabFalse();
        SetTabActive(EquipmentTab, true);
    }

    /// <summary>
    /// 点击分解选项卡_2
    /// </summary>
    public void SwitchResolveTab()
    {
        m_SellBtn.SetActive(false);
        //打开分解面板的等级小于20级不打开
        if (GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level < 20)
        {
            MessageTipManager.ShowTips(11639, 20);
            return;
        }
        ClearAllDecompose();
        m_TabType = TabType.ResolveTab;
        GotoOffTab(m_TabType);
        ResolveItemPanel.SetActive(true);
        ToSwitchChildItems(m_TabType);
        _IsAllMode = false;
        SetAllTabFalse();
        SetTabActive(ResolveTab, true);
        // On this tab every slot gets a double click that moves the item into the decompose list
        // and a single click that opens its tip.
        SetItemListDoubleClick(true);
        UIManager.SetLabel(DecomposeSettingLabel, GetDecomposeSettingLabel(PlayerPreferenceData.DecomposeMask, false));
    }

    /// <summary>
    /// 点击仓库选项卡_3
    /// </summary>
    public void SwitchWarehouseTab()
    {
        m_SellBtn.SetActive(false);
        ClearAllDecompose();
        m_TabType = TabType.WarehouseTab;
        GotoOffTab(m_TabType);
        WarehousePanel.SetActive(true);
        ToSwitchChildItems(m_TabType);
        _IsAllMode = true;
        SetAllTabFalse();
        SetTabActive(WarehouseTab, true);
    }

    /// <summary>
    /// 切换的时候把border字体改成关闭的状态
    /// </summary>
    void SetAllTabFalse()
    {
        SetTabActive(AllItemTab, false);
        SetTabActive(EquipmentTab, false);
        SetTabActive(MaterialTab, false);
        SetTabActive(ResolveTab, false);
        SetTabActive(WarehouseTab, false);
    }

    /// <summary>
    /// 设置选择状态的时候border字体变色
    /// </summary>
    void SetTabActive(Transform t, bool bActive)
    {
        //开启是改字体
        Transform temp = t.Find("InactiveBtn");
        if (temp != null)
        {
            temp.gameObject.SetActive(!bActive);
        }
        temp = t.Find("ActivityBtn");
        if (temp != null)
        {
            temp.gameObject.SetActive(bActive);
        }
    }
    /// <summary>
    /// 取消显示全部物品界面方法，以下类似
    /// </summary>
    private void OffAllItemTab()
    {
        ResolveItemPanel.SetActive(false);
        if (WarehousePanel.activeSelf) WarehouseLogic.OnDisable();
        WarehousePanel.SetActive(false);
    }
    private void OffResolveTab()
    {
        MainPlayerShow.SetActive(false);
        if (WarehousePanel.activeSelf) WarehouseLogic.OnDisable();
        WarehousePanel.SetActive(false);
    }
    /// <summary>
    /// Calls WarehouseLogic.OnEnable only when the panel is not already active, so it is not
    /// enabled twice.
    /// </summary>
    private void OffWarehouseTab()
    {
        MainPlayerShow.SetActive(false);
        //任务激活仓库触
        if (!WarehousePanel.activeSelf) WarehouseLogic.OnEnable();
        ResolveItemPanel.SetActive(false);
    }
    /// <summary>
    /// 各选项卡关闭
    /// </summary>
    /// <param name="tab_Type"></param>
    private void GotoOffTab(TabType tab_Type)
    {
        switch (tab_Type)
        {
            case TabType.AllItemTab:
            case TabType.EquipmentTab:
                OffAllItemTab(); break;
            case TabType.ResolveTab: OffResolveTab(); break;
            case TabType.WarehouseTab: OffWarehouseTab(); break;
        }
    }
    /// <summary>
    /// 各选项下切换
    /// </summary>
    /// <param name="switch_to"></param>
    private void ToSwitchChildItems(TabType switch_to)
    {
        switch (switch_to)
        {
            case TabType.AllItemTab: ToShowAllChildItems(); break;
            case TabType.EquipmentTab: ToShowEquipChildItems(); break;
            case TabType.ResolveTab: ToShowResolveItems(); break;
            case TabType.WarehouseTab: ToShowAllChildItems(); break;
        }
        ToAdjustItemCapacity();
    }

    /// <summary>
    /// 同步格子数量与背包大小
    /// </summary>
    /// <param name="bReposition">被遮挡的效果(看不到物品也看不到背包容量)</param>
    private void ToAdjustItemCapacity(bool bReposition = true)
    {
        int nContainSize = this.BackPack.ContainerSize;
        SetLockItemSelect(false, _LockChildList.Count);
        if (nContainSize >= 255)
        {
            //判断当前背包格子数是否到达最大，如果已到最大，则去掉所有锁定格子
            SetAllLockItem(false);
        }
        else
        {
            int nSpiltCount = nContainSize % LineCount;
            if (nContainSize >= 255 - LineCount)
                nSpiltCount = Mathf.Min(LineCount * 2, nSpiltCount + LineCount);

            for (int i = 0; i < _LockChildList.Count; ++i)
            {
                if (i < nSpiltCount)
                    _LockChildList[i].SetActive(false);
                else
                    _LockChildList[i].SetActive(true);
            }
            this._LockedCount = _LockChildList.Count - nSpiltCount;
        }
        // Passing -1 creates slots for any capacity added since the last sync and does nothing
        // otherwise.
        SyncCreateItemObj(-1);
        UpdateBagSize();
        if (bReposition) Reposition();
    }

    /// <summary>
    /// 显示全部的Item
    /// </summary>
    private void ToShowAllChildItems()
    {
        // 设置物品显示格式
        var bagItemList = this.BackPack.GetList();
        int nCurIndex = 0;
        for (int i = 0; i < bagItemList.Count; ++i)
        {
            if (i >= _ALLChildList.Count) break;

            UIItemCtrl item = _ALLChildList[i];
            CItem itemData = bagItemList[i];
            item.ChangeItem(itemData);
            nCurIndex = i + 1;

            // Matching is by reference, so the pending item is clicked only if the backpack holds
            // that same object.
            if (vNeedShowItem != null && itemData == vNeedShowItem)
            {
                item.BtnOnClick();
                vNeedShowItem = null;
            }
        }
        for (int i = nCurIndex; i < _ALLChildList.Count; ++i)
        {
            _ALLChildList[i].ChangeItem(null);
        }
    }

    /// <summary>
    /// 显示全部装备Item
    /// </summary>
    private void ToShowEquipChildItems()
    {
        // 设置物品显示格式
        var bagItemList = this.BackPack.GetList();
        int nCurIndex = 0;
        int nItemIndex = 0;
        for (int i = 0; i < bagItemList.Count; ++i)
        {
            UIItemCtrl item = _ALLChildList[nItemIndex];
            CItem itemData = bagItemList[i];
            if (itemData.IsEquipMent())
            {
                item.ChangeItem(itemData);
                nItemIndex++;
                nCurIndex = nItemIndex;
            }
        }
        for (int i = nCurIndex; i < _ALLChildList.Count; ++i)
        {
            _ALLChildList[i].ChangeItem(null);
        }
    }

    /// <summary>
    /// 显示可分解物品
    /// </summary>
    private void ToShowResolveItems()
    {
        var bagItemList = this.BackPack.GetList();
        int nCurIndex = 0;
        int nItemIndex = 0;
        for (int i = 0; i < bagItemList.Count; ++i)
        {
            UIItemCtrl item = _ALLChildList[nItemIndex];
            CItem itemData = bagItemList[i];
            //这里会判断是不是分解的时候检查的那些东西
            if (itemData.CanDecompose())
            {
                item.ChangeItem(itemData);
                if (ContainDecomposeItem(itemData)) item.SetGray();//分解列表是不是有
                nItemIndex++;
                nCurIndex = nItemIndex;
            }
        }
        for (int i = nCurIndex; i < _ALLChildList.Count; ++i)
        {
            _ALLChildList[i].ChangeItem(null);
        }
    }

    /// <summary>
    /// 同步创建物品的对象
    /// </summary>
    /// <param name="nCount">需要创建的个数</param>
    private void SyncCreateItemObj(int nCount = -1)
    {
        if (_ChildListCount >= BackPack.ContainerSize) return;
        if (nCount <= 0)
            nCount = BackPack.ContainerSize - _ChildListCount;
        int size = Mathf.Min((BackPack.ContainerSize - _ChildListCount), nCount);
        for (int i = 0; i < size; ++i)
        {

            ///  背包
            GameObject itemObj = GameObject.Instantiate(ItemObj) as GameObject;
            itemObj.name = GetItemNameById(i + _ChildListCount);
            itemObj.transform.parent = BagItemTableContainer.transform;
            itemObj.transform.localPosition = Vector3.zero;
            itemObj.transform.localRotation = Quaternion.identity;
            itemObj.transform.localScale = Vector3.one;
            UIItemCtrl itemCtril = this.CheckAndAddComp<UIItemCtrl>(itemObj);


            //这里取消监听的目的是为了让子物体的监听生效
            if (m_TabType == TabType.ResolveTab)
                itemCtril.SetDoubleClick(OnDecomposeBtnDoubleClick, null);
            else if (m_TabType == TabType.WarehouseTab)
                itemCtril.SetDoubleClick(WarehouseLogic.OnWarehouseItemDoubleClick, null);
            else
                itemCtril.SetDefaultButtonClick();
            itemCtril.SetItemTitle(m_ItemTitle);
            itemCtril.SetQualityEffect(m_Effect);
            itemCtril.ChangeItem(null);
            _ALLChildList.Add(itemCtril);
        }
        _ChildListCount = _ALLChildList.Count;
    }

    /// <summary>
    /// 重置位置
    /// </summary>
    private void Reposition()
    {
        for (int i = 0; i < _ChildListCount; ++i)
        {
            _ALLChildList[i].rootObj.SetActive(true);
        }

        BagItemTableContainer.Reposition();
        BagItemScrollView.ResetPosition();

        WrapSVContent.WrapContent();
    }

    /// <summary>
    /// 根据存放的字标获取物品对象
    /// </summary>
    /// <param name="nIndex"></param>
    /// <returns></returns>
    private string GetItemNameById(int nIndex)
    {
        string str = null;
        if (nIndex < 10) str = "00" + nIndex.ToString();
        else if (nIndex < 100) str = "0" + nIndex.ToString();
        else str = nIndex.ToString();
        return item_title + str;
    }

    private void ToShowAllItemDisplay()
    {
        UIManager.SetLabel(_BackpackCapacity, GetBackCapacityContent());
    }

    /// <summary>
    /// 返回背包容量
    /// </summary>
    /// <returns></returns>
    private string GetBackCapacityContent()
    {
        CItemContainer itemPack = GameManager.gameManager.PlayerDataPool.BackPack;
        return itemPack.GetItemCount() + "/" + itemPack.ContainerSize;
    }
    #endregion
    #region 数据修改回调（背包）
    /// <summary>
    /// 增加删除物品时，更新container大小
    /// </summary>
    public void UpdateBagSize()
    {
        ToShowAllItemDisplay();
    }

    /// <summary>
    /// 删除物品方法，长id加删除数量
    /// </summary>
    /// <param name="item_guid"></param>
    /// <param name="delCount"></param>
    public void OnDeleteItem(long item_guid, int delCount = 1)
    {
        UIItemCtrl itemCtrl = null;
        CItem item = null;
        for (int i = 0; i < _ChildListCount; ++i)
        {
            UIItemCtrl eItemCtrl = _ALLChildList[i];
            // If nothing matches, itemCtrl stays null and no slot is changed.
            if (eItemCtrl != null && eItemCtrl.Item != null && eItemCtrl.Item.ItemGuid == item_guid)
            {
                itemCtrl = eItemCtrl;
                break;
            }
        }
        if (itemCtrl != null)
        {
            item = this.BackPack.GetItemByGuid(item_guid);
            itemCtrl.ChangeItem(item);
        }
        GameManager.gameManager.PlayerDataPool.ItemCtrl = null;

        // 如果是分解标签页
        if (m_TabType == TabType.ResolveTab)
        {
            ClearAllDecomposeItem();
        }

        UpdateBagSize();
    }

    /// <summary>
    /// 增加最大容量，增加格子
    /// </summary>
    public void UpdateAddBackPackCapacity()
    {
        ToAdjustItemCapacity(false);
        // 显示全部物品页面
        for (int i = 0; i < _ChildListCount; ++i)
        {
            _ALLChildList[i].rootObj.SetActive(true);
        }

        BagItemTableContainer.Reposition();
        WrapSVContent.WrapContent();

        // On the warehouse tab the warehouse side is also told to refresh.
        if (m_TabType == TabType.WarehouseTab)
        {
            CEventManager.Instance.FireEvent(EEventType.EET_WarehouseUpdateContent, true);
        }
    }

    /// <summary>
    /// 计算战斗力
    /// </summary>
    public void UpdateCombat()
    {
        int nRealItem = 0;
        for (int i = 0; i < _ChildListCount; ++i)
        {
            UIItemCtrl item = _ALLChildList[i];
            if (item != null)
            {
                if (item.Item != null)
                {
                    nRealItem++;
                }
                item.UpdateCombat();
                if (nRealItem > BackPack.ItemList.Count)
                {
                    break;
                }
            }
        }
    }

    //物品装备到背包
    public void UpdateEquipedEquip(long item_guid)
    {
        UIItemCtrl itemCtrl = null;
        for (int i = 0; i < _ChildListCount; ++i)
        {
            UIItemCtrl eItemCtrl = _ALLChildList[i];
            if (eItemCtrl.Item != null && eItemCtrl.Item.ItemGuid == item_guid)
            {
                itemCtrl = eItemCtrl;
                break;
            }
        }
        if (itemCtrl == null) return;
        itemCtrl.ChangeItem(null);

        GameManager.gameManager.PlayerDataPool.ItemCtrl = null;
        UpdateCombat();
        UpdateBagSize();
    }

    //卸装备添加物品到背包
    public void UpdateUnEquiped(CItem vItem)
    {
        UIItemCtrl itemCtrl = null;
        for (int i = 0; i < _ChildListCount; ++i)
        {
            itemCtrl = _ALLChildList[i];
            if (itemCtrl.Item == null)
            {
                itemCtrl.ChangeItem(vItem);
                break;
            }
        }
        GameManager.gameManager.PlayerDataPool.ItemCtrl = null;
        UpdateCombat();
        UpdateBagSize();
    }

    /// <summary>
    /// 更新物品（背包和装备）
    /// </summary>
    /// <param name="equip_guid"></param>
    /// <param name="unequip_guid"></param>
    public void UpdateEquipAndUnEquip(long equip_guid, long unequip_guid)
    {
        CItem item = this.BackPack.GetItemByGuid(unequip_guid);
        UIItemCtrl itemCtrl = null;
        for (int i = 0; i < _ChildListCount; ++i)
        {
            UIItemCtrl eItemCtrl = _ALLChildList[i];
            if (eItemCtrl.Item != null && eItemCtrl.Item.ItemGuid == equip_guid)
            {
                itemCtrl = eItemCtrl;
                break;
            }
        }
        if (itemCtrl == null) return;
        itemCtrl.ChangeItem(null);

        for (int i = 0; i < _ChildListCount; ++i)
        {
            itemCtrl = _ALLChildList[i];
            if (itemCtrl.Item == null)
            {
                itemCtrl.ChangeItem(item);
                break;
            }
        }
        GameManager.gameManager.PlayerDataPool.ItemCtrl = null;
        UpdateCombat();
        UpdateBagSize();
    }

    /// <summary>
    /// 背包格子中增加物品（比如从仓库取出）
    /// </summary>
    /// <param name="lstEquip"></param>
    /// <param name="lstItem"></param>
    private void OnAddItem(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem> lstEquip, List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem> lstItem)
    {
        if (lstEquip.Count > 0)
        {
            if (m_TabType == TabType.AllItemTab || m_TabType == TabType.WarehouseTab ||
                m_TabType == TabType.EquipmentTab)
            {
                UIItemCtrl tempItemCtrl = null;
                int nItemListIndex = 0;
                for (int i = 0; i < _ALLChildList.Count; ++i)
                {
                    tempItemCtrl = _ALLChildList[i];
                    if (tempItemCtrl.Item == null)
                    {
                        tempItemCtrl.ChangeItem(this.BackPack.GetItemByGuid(lstEquip[nItemListIndex].ItemGuid));
                        nItemListIndex++;
                        if (nItemListIndex >= lstEquip.Count) break;
                    }
                }
            }
        }
        if (lstItem.Count > 0)
        {
            if (m_TabType == TabType.AllItemTab || m_TabType == TabType.WarehouseTab)
            {
                UIItemCtrl tempItemCtrl = null;
                UIItemCtrl sameItemCtrl = null;
                UIItemCtrl emptyItemCtrl = null;
                // Each common item first looks for a slot already showing its guid, so a stack
                // that grew is refreshed in place, and otherwise takes the first empty slot met
                // before any match.
                for (int i = 0; i < lstItem.Count; ++i)
                {
                    for (int j = 0; j < _ALLChildList.Count; ++j)
                    {
                        tempItemCtrl = _ALLChildList[j];
                        if (tempItemCtrl.Item != null && tempItemCtrl.Item.ItemGuid == lstItem[i].ItemGuid)
                        {
                            sameItemCtrl = tempItemCtrl; break;
                        }
                        else if (tempItemCtrl.Item == null && emptyItemCtrl == null)
                        {
                            emptyItemCtrl = tempItemCtrl;
                        }
                    }
                    if (sameItemCtrl != null)
                        sameItemCtrl.ChangeItem(this.BackPack.GetItemByGuid(lstItem[i].ItemGuid));
                    else if (emptyItemCtrl != null)
                        emptyItemCtrl.ChangeItem(this.BackPack.GetItemByGuid(lstItem[i].ItemGuid));
                    // Both candidates are reset per item, so a slot filled by this item is seen as
                    // occupied by the next one.
                    sameItemCtrl = null; emptyItemCtrl = null;
                }
            }
        }
        UpdateBagSize();
    }

    /// <summary>
    /// 拆分
    /// </summary>
    /// <param name="lGuid"></param>
    /// <param name="nCount"></param>
    /// <param name="lNewGuid"></param>
    public void OnSplitItem(long lGuid, int nCount, long lNewGuid)
    {
        MessageTipManager.ShowTips(11660);

        CItem item = this.BackPack.GetItemByGuid(lGuid);
        if (item == null)
        {
            return;
        }
        if (m_TabType == TabType.EquipmentTab || m_TabType == TabType.ResolveTab)
        {
            return;
        }

        CItem newItem = this.BackPack.GetItemByGuid(lNewGuid);
        if (newItem == null)
        {
            return;
        }
        bool bHasItem = false;
        bool bHasNewItem = false;
        for (int i = 0; i < _ALLChildList.Count; ++i)
        {
            if (_ALLChildList[i].Item == null && !bHasNewItem)
            {
                _ALLChildList[i].ChangeItem(newItem);
                bHasNewItem = true;
            }
            if (_ALLChildList[i].Item == item && !bHasItem)
            {
                _ALLChildList[i].ChangeItem(item);
                bHasItem = true;
            }
            if (bHasItem && bHasNewItem)
            {
                break;
            }
        }
    }

    /// <summary>
    /// 背包上显示丝带
    /// </summary>
    /// <param name="vItem"></param>
    private void OnShowItem(CItem vItem)
    {
        if (vItem == null)
        {
            return;
        }
        vNeedShowItem = vItem;
    }
    #endregion

    /// <summary>
    /// 关闭背包按钮
    /// </summary>
    public void OnClickCloseBackPack()
    {
        // The equip preview event fires before the window closes, so listeners can react while the
        // window is still open.
        CEventManager.Instance.FireEvent(EEventType.EET_PlayerPropertyChangeEquipPreview);
        UIManager.CloseUI(UIInfo.BagItemManage);
        GameManager.gameManager.SoundManager.PlaySoundEffect(UISoundKey.CLOSE);
    }

    /// <summary>
    /// 打开背包触发特效
    /// </summary>
    public void ShowFinishUIBag()
    {
        ToShowAllItemDisplay();
        SwitchAllItemTab();
    }
    /// <summary>
    /// 点击整理物品按钮
    /// </summary>
    public void OnClickClearUpItems()
    {
        //判断整理物品是否还在冷却中
        if (!sortTimer.BiggerThanDuration(Time.time))
        {
			MessageTipManager.ShowTips(2132);
            return;
        }
        m_ObjMP.SortItem(-1);
        sortTimer.ResetTime(Time.time, -1);
    }

    /// <summary>
    /// Only a negative index is handled, by repeating the current tab's switch so the grid is
    /// refilled in the new order; the decompose tab repeats its level check and clears the
    /// decompose list.
    /// </summary>
    private void ClearUpItems(int nWarehouseIndex)
    {
        if (nWarehouseIndex < 0)
        {
            switch (m_TabType)
            {
                case TabType.AllItemTab:
                    SwitchAllItemTab(); break;
                case TabType.EquipmentTab:
                    SwitchEquipmentTab(); break;
                case TabType.ResolveTab:
                    SwitchResolveTab(); break;
                case TabType.WarehouseTab:
                    SwitchWarehouseTab(); break;
            }
        }
    }
    #region 分解物品相关
    /// <summary>
    /// Rejects missing, empty or already greyed slots, and stops if SetGray reports failure. The
    /// item then goes into the first empty decompose slot; if there is none, a tip is shown and the
    /// grey is undone so the grid stays consistent.
    /// </summary>
    public void OnDecomposeBtnDoubleClick(GameObject go)
    {
        UIItemCtrl itemCtrl = ComponetFactory.Inst.GetComponent<UIItemCtrl>(go);
        if (itemCtrl == null)
        {
            return;
        }
        if (itemCtrl.Item == null)
        {
            return;
        }
        if (itemCtrl.IsGray)
        {
            return;
        }
        // 6个物品都满了
        if (!itemCtrl.SetGray()) return;
        //分解面板6个格子中最大一个可插入的
        UIItemCtrl maxCtrl = null;
        if (!CanAddDecomposeItem(itemCtrl.Item, out maxCtrl) || maxCtrl == null)
        {
            MessageTipManager.ShowTips(11637);
            itemCtrl.ClearGray();
            return;
        }
        maxCtrl.ChangeItem(itemCtrl.Item);
    }

    /// <summary>
    /// Double-clicking an item in the decompose list removes it, closes the gap and ungreys its
    /// grid slot.
    /// </summary>
    public void OnLeftDecomposeBtnDoubleClick(GameObject go)
    {
        UIItemCtrl itemCtrl = ComponetFactory.Inst.GetComponent<UIItemCtrl>(go);
        if (itemCtrl == null)
        {
            return;
        }
        ClearDecomposeItem(itemCtrl);
    }
    /// <summary>
    /// 处理是否有双击分解选项
    /// </summary>
    /// <param name="bActive"></param>
    void SetItemListDoubleClick(bool bActive)
    {
        for (int i = 0; i < _ALLChildList.Count; ++i)
        {
            UIItemCtrl vItem = _ALLChildList[i];
            if (vItem != null)
            {
                if (bActive)
                    vItem.SetDoubleClick(OnDecomposeBtnDoubleClick, OnDecomposeBtnOneClick);
                else
                    vItem.ClearDoubleClick();
            }
        }
    }
    /// <summary>
    /// 单击事件，显示物品tips
    /// </summary>
    /// <param name="go"></param>
    private void OnDecomposeBtnOneClick(GameObject go)
    {
        if (GameManager.gameManager.PlayerDataPool.ItemCtrl != null)
            GameManager.gameManager.PlayerDataPool.ItemCtrl.SetSelect(false);//第二次选中的时候不会再次选中
        UIItemCtrl itemCtrl = ComponetFactory.Inst.GetComponent<UIItemCtrl>(go);
        if (itemCtrl == null)
        {
            return;
        }
        if (itemCtrl.Item == null)
        {
            return;
        }
        itemCtrl.SetSelect(true);//第一次选中的时候会加动画框
        GameManager.gameManager.PlayerDataPool.ItemCtrl = itemCtrl;

        bool isLeft = true;//默认tips的位置在右边

        Vector3 pos = UIRoot.list[0].transform.InverseTransformPoint(itemCtrl.rootTransform.position);
        //点击物品格子时会判断页面是否超屏幕，临界点mRoot.width方法的图标来衡量,这里之所以叫mRoot.width是因为这个根节点是脚本里创建的
        //如果挪动背包页面位置将出现BUG，目前页面是满屏的
        if (pos.x > 0)
        {
            pos.x -= (itemCtrl.m_QualityIcon.width / 2);
            isLeft = false;
        }
        else
        {
            pos.x += (itemCtrl.m_QualityIcon.width / 2);
        }
        pos.y += (itemCtrl.m_QualityIcon.height / 2);
        //显示item的tips
        PopTip.Instance.ToPopItemTips(itemCtrl.Item, itemCtrl, pos, isLeft);
    }

    /// <summary>
    /// 初始化准备分解的物品
    /// </summary>
    private void InitResolveItemList()
    {
        for (int i = 0; i < DecomposeList.childCount; ++i)
        {
            UIItemCtrl vItemCtrl = this.CheckAndAddComp<UIItemCtrl>(DecomposeList.GetChild(i).gameObject);
            if (vItemCtrl != null)
            {
                vItemCtrl.SetDoubleClick(OnLeftDecomposeBtnDoubleClick, null);
            }
        }
    }

    /// <summary>
    /// 清除准备分解的物品
    /// </summary>
    /// 
    /// <param name="bNeedSort">是否需要按顺序排序(依次向前排列物品)false就是不需要,移除了相应的物品"全部移除"--用这个方法</param>
    private void ClearDecomposeItem(UIItemCtrl vCtrl, bool bNeedSort = true)
    {
        if (vCtrl == null)
        {
            return;
        }
        if (vCtrl.Item == null)
        {
            return;
        }
        CItem vItem = vCtrl.Item;
        vCtrl.ChangeItem(null);
        if (bNeedSort) SortDecomposeItem();//移除单个物品的时候排序其它物品

        for (int i = 0; i < _ALLChildList.Count; ++i)
        {
            UIItemCtrl item = _ALLChildList[i];
            if (item != null && item.Item != null && item.Item == vItem)
            {
                //把这些置灰的格子变回原样
                item.ClearGray();
                break;
            }
        }
    }

    /// <summary>
    /// 清除所有准备分解的物品
    /// </summary>
    private void ClearAllDecomposeItem()
    {
        for (int i = 0; i < DecomposeList.childCount; ++i)
        {
            UIItemCtrl item = ComponetFactory.Inst.GetComponent<UIItemCtrl>(DecomposeList.GetChild(i).gameObject);
            if (item != null)
            {
                ClearDecomposeItem(item, false);
            }
        }
    }

    /// <summary>
    /// Needs at least one queued item and the main player's approval. Any rare items are named in a
    /// confirmation, their names coloured by quality and joined with "、", and the same list is
    /// passed to the confirm action; without rare items the list is sent straight away.
    /// </summary>
    public void OnDecomposeBtnClick()
    {
        if (!ContainDecomposeItem())
        {
            MessageTipManager.ShowTips(11641);
            return;
        }
        if (!m_ObjMP.CanDecomposeItem())
        {
            MessageTipManager.ShowTips(11633);
            return;
        }
        UIItemCtrl ctrl = null;
        List<CItem> tempList = new List<CItem>();
        for (int i = 0; i < DecomposeList.childCount; ++i)
        {
            ctrl = ComponetFactory.Inst.GetComponent<UIItemCtrl>(DecomposeList.GetChild(i).gameObject);
            if (ctrl != null && ctrl.Item != null)//取出那个分解列表的显示对象
            {
                tempList.Add(ctrl.Item);//显示对象列表
            }
        }

        bool isRareItem = false;
        string strName = null;
        for (int i = 0; i < tempList.Count; ++i)
        {
            if (tempList[i].IsRareItem())
            {
                isRareItem = true;
                if (string.IsNullOrEmpty(strName))
                {
                    strName = ChatTool.SetTextColor(ColorManager.ItemQualityColor[tempList[i].GetQuality()], tempList[i].GetName());
                }
                else
                {
                    strName += "、" + ChatTool.SetTextColor(ColorManager.ItemQualityColor[tempList[i].GetQuality()], tempList[i].GetName());
                }
            }
        }
        if (isRareItem)
        {
            MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{11640}", strName), null,
                                            m_ObjMP.DecomposeOjbectItem, null, tempList);
        }
        else
        {
            m_ObjMP.DecomposeItem(tempList);
        }
    }

    #endregion

    #region 增加背包格子
    /// <summary>
    /// 点击锁住的格子增加格子
    /// </summary>
    /// <param name="go"></param>
    public void OnClickLockedItemToAddCapacity(GameObject go)
    {
        int nIndex = int.Parse(go.name.Split(split_flag)[(int)SplitStringType.ItemNumber]);
        m_AddCount = nIndex + 1 - (LineCount * 2 - _LockedCount);
        if (!m_ObjMP.CheckAddBackPackCapacity(m_AddCount)) return;
        // The first nIndex + 1 locks are highlighted, but hidden locks are skipped by
        // SetLockItemSelect, so only the visible ones up to the click light up.
        SetLockItemSelect(true, nIndex + 1);
        GameManager.gameManager.SoundManager.PlaySoundEffect(UISoundKey.CHANGE_LIST);
        ShowUnLockPanel();
    }

    /// <summary>
    /// 显示解锁相应的格子
    /// </summary>
    private void ShowUnLockPanel()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(UISoundKey.CHANGE_LIST);
        UnLockPanel.SetActive(true);
        UIManager.SetLabel(AddCountLabel, m_AddCount.ToString());
        int sumCount = 0;
        int unlockindex = GameManager.gameManager.PlayerDataPool.BagSizeYBUnlock;
        for (int i = unlockindex + 1; i < (unlockindex + m_AddCount) + 1; i++)
        {
            Tab_PackageUnlock packageUnlock = DataInstance<Tab_PackageUnlock>.Instance.GetDataById(i);
            if (packageUnlock != null)
            {
                sumCount = sumCount + packageUnlock.ItemNum;
            }
        }

        CItem item = AddItemCtrl.Item;
        if (item == null)
            item = new CItem();
        item.CleanUp();
        item.ItemId = DataInstance<Tab_PackageUnlock>.Instance.GetData().First().Value.ItemID;
        int tempAct = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(item.ItemId);
        AddItemCtrl.ChangeItem(item);

        string content = tempAct.ToString();
        if (tempAct < sumCount)
        {
            content = ChatTool.SetTextColor(ColorManager.UINeedGoldColor[1], content);
        }

        AddItemCtrl.SetCountLabel(content + "/" + sumCount);

        Tab_CommonItem tabCommonItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(item.ItemId);
        if (tabCommonItem != null)
        {
            UIManager.SetLabel(UnLockDesc, StrDictionary.GetClientDictionaryString("#{11655}", tabCommonItem.Name));
        }

    }

    /// <summary>
    /// 关闭解锁界面
    /// </summary>
    public void OnCloseUnLockPanelBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(UISoundKey.CHANGE_LIST);
        UnLockPanel.SetActive(false);
        CloseLockItemSelect();
    }
    
    /// <summary>
    /// 解锁按钮点击事件
    /// </summary>
    public void OnUnLockBtnClick()
    {
        int sumCount = 0;
        int unlockindex = GameManager.gameManager.PlayerDataPool.BagSizeYBUnlock;
        for (int i = unlockindex + 1; i < (unlockindex + m_AddCount) + 1; i++)
        {
            Tab_PackageUnlock packageUnlock = DataInstance<Tab_PackageUnlock>.Instance.GetDataById(i);
            if (packageUnlock != null)
            {
                sumCount = sumCount + packageUnlock.ItemNum;
            }
        }

        KeyValuePair<int, Tab_PackageUnlock> t = DataInstance<Tab_PackageUnlock>.Instance.GetData().First();
        int tempAct = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(t.Value.ItemID);
        if (tempAct < sumCount)
        {
            int needCash = (sumCount - tempAct) * t.Value.RequireValue;
            GameManager.gameManager.SoundManager.PlaySoundEffect(UISoundKey.CHANGE_LIST);
            MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{11623}", m_AddCount, needCash),
                                            null, AddBackPack, CloseLockItemSelect, NGUIText.Alignment.Center,
                                            funcExitlClick: CloseLockItemSelect);
        }
        else AddBackPack();

        OnCloseUnLockPanelBtnClick();
    }

    /// <summary>
    /// Recomputes the cost when the request is made, so a confirmation left open while stock
    /// changes still uses current numbers. If the money of the row's RequireType cannot cover the
    /// shortfall, the shop jump window opens and no request is sent.
    /// </summary>
    private void AddBackPack()
    {
        CloseLockItemSelect();

        int sumCount = 0;
        int unlockindex = GameManager.gameManager.PlayerDataPool.BagSizeYBUnlock;
        for (int i = unlockindex + 1; i < (unlockindex + m_AddCount) + 1; i++)
        {
            Tab_PackageUnlock packageUnlock = DataInstance<Tab_PackageUnlock>.Instance.GetDataById(i);
            if (packageUnlock != null)
            {
                sumCount = sumCount + packageUnlock.ItemNum;
            }
        }

        KeyValuePair<int, Tab_PackageUnlock> t = DataInstance<Tab_PackageUnlock>.Instance.GetData().First();
        int tempAct = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(t.Value.ItemID);
        if (tempAct < sumCount)
        {
            int needCash = (sumCount - tempAct) * t.Value.RequireValue;
            if (GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(t.Value.RequireType) < needCash)
            {
                UIManager.ShowUI(UIInfo.YuanBaoShopJump);
                return;
            }
        }
        m_ObjMP.AddBackPackCapacity(m_AddCount);
    }


    /// <summary>
    /// 关闭增加格子锁的选择状态
    /// </summary>
    public void CloseLockItemSelect()
    {
        SetLockItemSelect(false, m_AddCount + (LineCount * 2 - _LockedCount));
    }

    /// <summary>
    /// A count larger than the lock list makes this do nothing at all; otherwise the select icon is
    /// toggled on each visible lock among the first count.
    /// </summary>
    private void SetLockItemSelect(bool select, int count)
    {
        if (count > _LockChildList.Count) return;
        for (int i = 0; i < count; ++i)
        {
            if (_LockChildList[i].activeSelf)
                _LockChildList[i].transform.Find("SelectIcon").gameObject.SetActive(select);
        }
    }

    /// <summary>
    /// 设置锁住的格子
    /// </summary>
    /// <param name="active"></param>
    private void SetAllLockItem(bool active)
    {
        for (int i = 0; i < _LockChildList.Count; ++i)
        {
            _LockChildList[i].SetActive(active);
        }
        if (active)
        {
            _LockedCount = _LockChildList.Count;
        }
        else
        {
            _LockedCount = 0;
        }
    }
    #endregion
    #region 帮助函数
    /// <summary>
    /// 判断Item是否在装备栏
    /// </summary>
    /// <param name="vItem"></param>
    /// <returns></returns>
    private bool GetWhetherItemInEquipPack(CItem vItem)
    {
        if (vItem == null)
            return false;
        var equipItems = EquipPack.GetList();
        for (int i = equipItems.Count, j = 0; j < i; ++j)
        {
            if (equipItems[j].ItemGuid == vItem.ItemGuid)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 返回可以插入的物品ctrl--分解
    /// </summary>
    /// <param name="item"></param>
    /// <param name="vItemCtrl"></param>
    /// <returns></returns>
    private bool CanAddDecomposeItem(CItem item, out UIItemCtrl vItemCtrl)
    {
        bool bAdd = false;
        vItemCtrl = null;
        UIItemCtrl tempCtrl = null;
        for (int i = 0; i < DecomposeList.childCount; ++i)
        {
            tempCtrl = ComponetFactory.Inst.GetComponent
                <UIItemCtrl>(DecomposeList.GetChild(i).gameObject);
            if (tempCtrl != null && tempCtrl.Item == null)
            {
                vItemCtrl = tempCtrl;
                bAdd = true;
                break;
            }
        }
        return bAdd;
    }

    /// <summary>
    /// 是否包含有物品
    /// </summary>
    /// <param name="nItem"></param>
    /// <returns></returns>
    private bool ContainDecomposeItem(CItem nItem = null)
    {
        UIItemCtrl tempCtrl = null;
        for (int i = 0; i < DecomposeList.childCount; ++i)//6个框框
        {
            tempCtrl = ComponetFactory.Inst.GetComponent
                <UIItemCtrl>(DecomposeList.GetChild(i).gameObject);
            if (tempCtrl != null && tempCtrl.Item != null)
            {
                if (nItem == null) return true;
                if (tempCtrl.Item.ItemGuid == nItem.ItemGuid)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 重新排列物品
    /// </summary>
    private void SortDecomposeItem()
    {
        bool bCan = false;
        UIItemCtrl destCtrl = null;
        UIItemCtrl sourceCtrl = null;
        for (int i = 0; i < DecomposeList.childCount; ++i)
        {
            bCan = true;
            destCtrl = ComponetFactory.Inst.GetComponent
                <UIItemCtrl>(DecomposeList.GetChild(i).gameObject);
            if (destCtrl != null && destCtrl.Item == null)
            {
                for (int j = i + 1; j < DecomposeList.childCount; ++j)
                {
                    sourceCtrl = ComponetFactory.Inst.GetComponent
                        <UIItemCtrl>(DecomposeList.GetChild(j).gameObject);
                    if (sourceCtrl != null && sourceCtrl.Item != null)
                    {
                        bCan = false;
                        destCtrl.ChangeItem(sourceCtrl.Item);
                        sourceCtrl.ChangeItem(null);
                        break;
                    }
                }
                if (bCan) break;
            }
        }
    }

    /// <summary>
    /// 清空所有分解（有时收到数据导致面板崩溃，以后应该改下ChangeAuto方法但目前这执行优化一下）
    /// </summary>
    private void ClearAllDecompose()
    {
        if (m_TabType == TabType.ResolveTab)
        {
            UIItemCtrl tempCtrl = null;
            for (int i = 0; i < DecomposeList.childCount; ++i)
            {
                tempCtrl = ComponetFactory.Inst.GetComponent
                    <UIItemCtrl>(DecomposeList.GetChild(i).gameObject);
                if (tempCtrl != null)
                {
                    tempCtrl.ChangeItem(null);
                }
            }
            SetItemListDoubleClick(false);
        }
    }
    #endregion
    #region 回收设置
    /// <summary>
    /// 点击自动回收的回调
    /// </summary>
    public void OnAutoBtnClick()
    {
        // 加入防错容错
        if (PlayerPreferenceData.DecomposeMask > 5 || PlayerPreferenceData.DecomposeMask <= 1)
        {
            PlayerPreferenceData.DecomposeMask = 2;
        }

        UIItemCtrl item = null;
        for (int i = 0; i < _ALLChildList.Count; ++i)
        {
            item = _ALLChildList[i];
            if (item.Item != null)
            {
                //防止越到卡准备回收格子
                UIItemCtrl itemAutoControl = null;
                if (!CanAddDecomposeItem(item.Item, out itemAutoControl) || itemAutoControl == null) break;

                //  遍历物品栏
                //  如物品品质小于自动回收品质选择则加入回收列表
                if (PlayerPreferenceData.DecomposeMask >= item.Item.GetQuality())
                {
                    OnDecomposeBtnDoubleClick(item.rootObj);
                }
            }
        }

    }

    /// <summary>
    /// 显示自动回收设置面板
    /// </summary>
    public void OnAutoSettingBtnClick()
    {
        // 加入防错容错
        if (PlayerPreferenceData.DecomposeMask > 5 || PlayerPreferenceData.DecomposeMask <= 1)
        {
            PlayerPreferenceData.DecomposeMask = 2;
        }

        for (int i = 0; i < ToggleList.childCount; ++i)
        {
            UIToggle item = ToggleList.GetChild(i).GetComponent<UIToggle>();
            if (item != null)
            {
                int quality = i + 2;
                item.Set(quality == PlayerPreferenceData.DecomposeMask, true);
                item.name = quality.ToString();
                Transform nameLabel = item.transform.Find("Name");
                if (nameLabel != null)
                {
                    UIManager.SetLabel(nameLabel.GetComponent<UILabel>(), GetDecomposeSettingLabel(quality, true));
                }
            }
        }
        DecomposeSettingPanel.SetActive(true);
    }

    /// <summary>
    /// 设置面板确定按钮
    /// </summary>
    public void OnDecomposeSettingOkBtnCLick()
    {
        for (int i = 0; i < ToggleList.childCount; ++i)
        {
            UIToggle item = ToggleList.GetChild(i).GetComponent<UIToggle>();
            if (item != null && item.value)
            {
                PlayerPreferenceData.DecomposeMask = i + 2;
                break;
            }
        }
        DecomposeSettingPanel.SetActive(false);
        UIManager.SetLabel(DecomposeSettingLabel, GetDecomposeSettingLabel(PlayerPreferenceData.DecomposeMask, false));

    }

    /// <summary>
    /// 自动回收设置取消按钮
    /// </summary>
    public void OnDecomposeSettingCancleBtnClick()
    {
        DecomposeSettingPanel.SetActive(false);
    }
    /// <summary>
    /// 返回选择颜色大于品质的文本
    /// </summary>
    /// <param name="nQuality"></param>
    /// <param name="bShow"></param>
    /// <returns></returns>
    private string GetDecomposeSettingLabel(int nQuality, bool bShow)
    {
        int id = nQuality == 2 ? 653 : 654;
        return ChatTool.SetTextColor(bShow ? "[EADC96FF]" : "[1C2832FF]",
            StrDictionary.GetClientDictionaryString("#{" + id + "}", ChatTool.SetTextColor(ColorManager.ItemQualityColor[nQuality], ixlavo.hotfix.Utils.GetQualityName(nQuality))));
    }
    #endregion

    /// <summary>
    /// The sell list is built before the sell window opens and is fired to it from the open
    /// callback; an empty list shows a tip instead.
    /// </summary>
    public void SellBtnOnClick()
    {
        List<CItem> vSellList = GetSellList();
        if (vSellList.Count == 0)
        {
            MessageTipManager.ShowTips(11658);
            return;
        }
        UIManager.ShowUI(UIInfo.BagSell, delegate(bool bSync, object[] vParam) {
            CEventManager.Instance.FireEvent(EEventType.EET_OpenBagSellUI, vSellList);
        });
    }

    /// <summary>
    /// Selects items that have a positive sell price, belong to the other item class and are not
    /// rare.
    /// </summary>
    private List<CItem> GetSellList()
    {
        List<CItem> lst = new List<CItem>(); 
        List<CItem> bagItemList = BackPack.GetList(); 
        if (bagItemList.Count > 0)
        {
            for (int i = 0; i < bagItemList.Count; i++)
            {
                CItem item = bagItemList[i];
                if (item.GetCommonItemTab.SellPrice > 0 && item.GetCommonItemTab.ClassID == (int)eItemClass.EIC_OTHER &&
                    !item.IsRareItem())
                {
                    lst.Add(item);
                }
            }
        }
        return lst;
    }

    public void OnClickStrengthen()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(UISoundKey.CHANGE_LIST);
        UIManager.ShowUI(UIInfo.EquipStrengthen);
    }

    public void OnClickStarAttribute()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(UISoundKey.CHANGE_LIST);
        UIManager.ShowUI(UIInfo.StarAttribute);
    }

    /// <summary>
    /// Matches the signature of a UIManager.ShowUI callback. The first parameter is fired as the
    /// item to show; a value that is not a CItem becomes null, which OnShowItem ignores.
    /// </summary>
    static public void ShowItem(bool bSucc, object[] param)
    {
        CEventManager.Instance.FireEvent(EEventType.EET_ShowItem, param[0] as Games.Item.CItem);
    }
}
