/*
 * Drives the warehouse window: a pool of 150 slot controls under ItemList mirrors
 * WarehouseData.WarehouseList, and item controls under BackPackList form the other side of each
 * transfer. Awake binds the prefab's AttributeList entries, builds the slot pool, subscribes to
 * five item events and fills the slots; Dispose unsubscribes the same five. Double-clicking an
 * item in either list goes through the static AddOrRemoveWarehouseItem, which checks room locally
 * and only sends an add or remove request, while slot contents change in the event handlers. Slots
 * at or past ContainerSize are locked; clicking one opens the unlock panel, which totals the cost
 * from Tab_PackageUnlock rows and sends a capacity request.
 */
using UnityEngine;
using System.Collections.Generic;
using Games.Item;
using Shark;
using System.Linq;

public class WarehouseUILogic : ComponentBase
{
    /// <summary>
    /// Minimum seconds between two accepted sort requests from the clean-up button; InitAttr sets
    /// it to 5 again.
    /// </summary>
    private float CleanUpDuration = 5f;

    public UIScrollView ScrollView;
    public UIGrid ItemList;
    public GameObject ItemPrefab;
    public WrapScrollViewContent WrapSVContent;
    public Transform BackPackList;
    public UILabel WarehouseCount;
    public UILabel WarehouseDesc;

    public GameObject UnLockPanel;
    public UILabel AddCountLabel;
    public UIItemCtrl AddItemCtrl;
    public UILabel UnLockDesc;

    /// <summary>
    /// Makes the first Update run Reposition once, after Awake has built every slot, and then stays
    /// false.
    /// </summary>
    private bool isFirst = true;
    /// <summary>
    /// Passed to SortItem and to the item tips; this class only ever sets it to 0.
    /// </summary>
    private int CurIndex = 0;
    /// <summary>
    /// Time.time of the last accepted sort request; starting at 0 means a click during the first 5
    /// seconds of game time is refused.
    /// </summary>
    private float CleanUpTime = 0f;
    /// <summary>
    /// Slot i shows WarehouseList.ItemList[i] while i is below ContainerSize and is a locked cell
    /// otherwise. The length 150 also caps unlocking in OnClickLockedItemToAddCapacity.
    /// </summary>
    private UIItemCtrl[] ItemCtrlList = new UIItemCtrl[150];
    /// <summary>
    /// Number of locked cells picked for unlocking; read by the panel, the unlock button,
    /// AddBackPack and the selection highlight.
    /// </summary>
    private int m_AddCount = 0;

    private WarehouseData WarehouseData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.WarehouseData;
        }
    }

    private CItemContainer BackPack
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.BackPack;
        }
    }

    public override void Awake()
    {
        // InitAttr must run first: it fills ItemList and ItemPrefab and reallocates ItemCtrlList,
        // all of which the loop below uses.
        InitAttr();

        for (int i = 0; i < ItemCtrlList.Length; ++i)
        {
            GameObject itemgo = null;
            // Children already in the grid are reused and reactivated, and only the missing slots
            // are instantiated, so the grid ends up with at least 150 children.
            if (i < ItemList.transform.childCount)
            {
                itemgo = ItemList.transform.GetChild(i).gameObject;
                itemgo.SetActive(true);
            }
            else
            {
                itemgo = Instantiate(ItemPrefab, ItemList.transform) as GameObject;
            }

            itemgo.name = UITool.GetSortingName(i);

            UIItemCtrl itemctrl = CheckAndAddComp<UIItemCtrl>(itemgo);

            itemctrl.SetParam(false, false, false, false);
            ItemCtrlList[i] = itemctrl;
            // Every slot starts empty; ResetWareHouse, reached through the OnEnable call at the
            // end, fills them.
            itemctrl.ChangeItem(null);

            // All slots get the locked-cell handler here; ResetWareHouse later calls
            // SetDoubleClick on unlocked slots and SetDefaultButtonClick on locked ones.
            UIEventListener.Get(itemgo).onClick = OnClickLockedItemToAddCapacity;
        }

        UIManager.SetLabel(WarehouseDesc, StrDictionary.GetClientDictionaryString("#{11652}"));

        // These five subscriptions pair with the five UnRegisterEvent calls in Dispose, so both
        // lists must change together.
        CEventManager.Instance.RegisterEvent<List<long>>(EEventType.OnAddItem, OnAddItem);
        CEventManager.Instance.RegisterEvent<long>(EEventType.OnDeleteItem, OnDeleteItem);
        CEventManager.Instance.RegisterEvent(EEventType.ResetWareHouse, ResetWareHouse);
        CEventManager.Instance.RegisterEvent<int>(EEventType.ClearItemContainer, OnCleanUpItem);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.SetWarehouseDoubleClick, SetItemListDoubleClick);

        // Called directly so the slots and the backpack double-click handlers are set before the
        // first frame.
        OnEnable();
    }

    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent<List<long>>(EEventType.OnAddItem, OnAddItem);
        CEventManager.Instance.UnRegisterEvent<long>(EEventType.OnDeleteItem, OnDeleteItem);
        CEventManager.Instance.UnRegisterEvent(EEventType.ResetWareHouse, ResetWareHouse);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ClearItemContainer, OnCleanUpItem);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.SetWarehouseDoubleClick, SetItemListDoubleClick);
        
        // OnDisable reads BackPackList, so it has to run before that field is cleared below.
        OnDisable();

        ScrollView = null;
        ItemList = null;
        ItemPrefab = null;
        WrapSVContent = null;
        BackPackList = null;
        WarehouseCount = null;
        WarehouseDesc = null;
        UnLockPanel = null;
        AddCountLabel = null;
        AddItemCtrl = null;
        UnLockDesc = null;

        ItemCtrlList = null;

        // Clearing every button's onClick drops the clean-up, close and unlock delegates that
        // InitAttr added.
        AttributeList mAttributeList = rootObj.GetComponent<AttributeList>();
        for (int i = 0; i < mAttributeList.m_lstUIButton.Count; i++)
        {
            UIButton button = mAttributeList.m_lstUIButton[i];
            if (button != null)
            {
                button.onClick.Clear();
            }
        }
    }

    private void InitAttr()
    {
        // Fields are bound by position in the root AttributeList, m_lstGameObj entries 0 to 10 and
        // m_lstUIButton entries 0 to 2, so the prefab has to keep that order.
        AttributeList mAttributeList = rootObj.GetComponent<AttributeList>();

        ScrollView = mAttributeList.m_lstGameObj[0].GetComponent<UIScrollView>();
        ItemList = mAttributeList.m_lstGameObj[1].GetComponent<UIGrid>();
        ItemPrefab = mAttributeList.m_lstGameObj[2];
        WrapSVContent = CheckAndAddComp<WrapScrollViewContent>(mAttributeList.m_lstGameObj[3]);
        // A size of 72 and a null filter make WrapScrollViewContent treat every child of its
        // content as an item.
        WrapSVContent.Init(72, null);
        BackPackList = mAttributeList.m_lstGameObj[4].transform;
        WarehouseCount = mAttributeList.m_lstGameObj[5].GetComponent<UILabel>();
        WarehouseDesc = mAttributeList.m_lstGameObj[6].GetComponent<UILabel>();
        UnLockPanel = mAttributeList.m_lstGameObj[7];
        AddCountLabel = mAttributeList.m_lstGameObj[8].GetComponent<UILabel>();
        AddItemCtrl = CheckAndAddComp<UIItemCtrl>(mAttributeList.m_lstGameObj[9]);
        // AddItemCtrl is the cost icon in the unlock panel; ShowUnLockPanel sets its item and its
        // count label.
        AddItemCtrl.SetParam(false, true, true, true);
        AddItemCtrl.SetDefaultButtonClick();
        UnLockDesc = mAttributeList.m_lstGameObj[10].GetComponent<UILabel>();
        
        CurIndex = 0;
        CleanUpTime = 0f;
        CleanUpDuration = 5f;
        m_AddCount = 0;


        isFirst = true;

        // The slot array is allocated afresh before Awake's loop fills it.
        ItemCtrlList = new UIItemCtrl[150];

        AttributeList mRootAttributeList = rootObj.GetComponent<AttributeList>();
        // Existing onClick delegates are cleared before adding, so running this again does not
        // stack handlers.
        for (int i = 0; i < mRootAttributeList.m_lstUIButton.Count; i++)
        {
            UIButton button = mRootAttributeList.m_lstUIButton[i];
            if (button != null)
            {
                button.onClick.Clear();
            }
        }
        EventDelegate.Add(mRootAttributeList.m_lstUIButton[0].onClick, OnCleanUpBtnClick);
        EventDelegate.Add(mRootAttributeList.m_lstUIButton[1].onClick, OnCloseUnLockPanelBtnClick);
        EventDelegate.Add(mRootAttributeList.m_lstUIButton[2].onClick, OnUnLockBtnClick);
    }

    public void OnEnable()
    {
        // Refills the slots from WarehouseData first, then lets backpack items be double-clicked
        // into the warehouse.
        ResetWareHouse();
        SetItemListDoubleClick(true);
    }

    public void OnDisable()
    {
        // Only the backpack controls are reset; the warehouse slots keep their handlers.
        SetItemListDoubleClick(false);
    }

    public override void Update()
    {
        if (isFirst)
        {
            // Deferred to the first frame so the grid lays out all 150 slots after they exist.
            Reposition();
            isFirst = false;
        }
    }

    public void OnWarehouseItemDoubleClick(GameObject go)
    {
        CItem vItem = null;
        UIItemCtrl itemCtrl = ComponetFactory.Inst.GetComponent<UIItemCtrl>(go, null);
       
        if (itemCtrl != null)
        {
            vItem = itemCtrl.Item;
        }
		
        if (vItem == null) 
        { 
            return; 
        }

        // The direction comes from where the clicked control lives. A child of the warehouse grid
        // means taking the item out into BackPack (bAdd false); anything else, such as a backpack
        // item, means putting it into WarehouseList.
        bool bAdd = true;
        CItemContainer Container = WarehouseData.WarehouseList;
        if (go.transform.parent == ItemList.transform)
        {
            Container = BackPack;
            bAdd = false;
        }

        if (Container == null) 
        { 
            return; 
        }

        // Container is the destination, and its free room is what AddOrRemoveWarehouseItem checks.
        AddOrRemoveWarehouseItem(Container, vItem, bAdd);
    }

    public void OnCleanUpBtnClick()
    {
        // Throttle example: with CleanUpTime 10 and a duration of 5, a click at 13 shows tip 2132
        // and returns, while a click at 15 sends the sort request and moves CleanUpTime to 15.
        if (Time.time - CleanUpTime < CleanUpDuration)
        {
            MessageTipManager.ShowTips(2132);
            return;
        }
        ObjManager.Instance.MainPlayer.SortItem(CurIndex);
        CleanUpTime = Time.time;
    }

    #region 重新排列算法
    private void Reposition()
    {
        // Every slot is activated first so ItemList.Reposition lays out all 150 cells; WrapContent
        // then hides the ones outside the clipped view again.
        for (int i = 0; i < ItemCtrlList.Length; i++)
            ItemCtrlList[i].rootObj.SetActive(true);
        // 重新设置ScrollView的位置  
        ItemList.Reposition();
        ScrollView.ResetPosition();
        WrapSVContent.WrapContent();
    }
    #endregion

    private void OnAddItem(List<long> list)
    {
        // GUIDs that WarehouseList cannot find are skipped.
        for (int i = 0; i < list.Count; i++)
        {
            CItem item = WarehouseData.WarehouseList.GetItemByGuid(list[i]);
            if (item != null)
            {
                UIItemCtrl emptyItem = null;
                bool bNew = true;
                // A single pass both looks for a slot already showing this GUID, which is
                // refreshed in place, and remembers the first empty slot. A new item goes into
                // that first empty slot, and it is not shown if no slot is empty.
                for (int j = 0; j < ItemCtrlList.Length; j++)
                {
                    if (ItemCtrlList[j].Item == null)
                    {
                        if (emptyItem == null)
                        {
                            emptyItem = ItemCtrlList[j];
                        }
                    }
                    else
                    {
                        if (ItemCtrlList[j].Item.ItemGuid == item.ItemGuid)
                        {
                            ItemCtrlList[j].ChangeItem(item);
                            bNew = false;
                            break;
                        }
                    }
                }

                if (bNew && emptyItem != null)
                {
                    emptyItem.ChangeItem(item);
                }
            }
        }

        // The counter is written as item count over ContainerSize, for example 12/40.
        UIManager.SetLabel(WarehouseCount, WarehouseData.WarehouseList.GetItemCount() + "/" + WarehouseData.WarehouseList.ContainerSize);
    }

    private void OnDeleteItem(long lGuid)
    {
        // Only the first slot showing the GUID is cleared and the other slots keep their places,
        // so gaps stay until the next ResetWareHouse.
        for (int i = 0; i < ItemCtrlList.Length; i++)
        {
            if (ItemCtrlList[i].Item != null && ItemCtrlList[i].Item.ItemGuid == lGuid)
            {
                ItemCtrlList[i].ChangeItem(null);
                break;
            }
        }
        UIManager.SetLabel(WarehouseCount, WarehouseData.WarehouseList.GetItemCount() + "/" + WarehouseData.WarehouseList.ContainerSize);
    }

    private void ResetWareHouse()
    {
        UIManager.SetLabel(WarehouseCount, WarehouseData.WarehouseList.GetItemCount() + "/" + WarehouseData.WarehouseList.ContainerSize);
        CItemContainer temp = WarehouseData.WarehouseList;
        if (temp == null) 
        { 
            return; 
        }

        // Example with ContainerSize 40 and 25 items: slots 0 to 24 show items, 25 to 39 are empty
        // but double-clickable, and 40 to 149 are cleared, get the default click and show their
        // Lock child.
        for (int i = 0; i < ItemCtrlList.Length; i++)
        {
            UIItemCtrl itemCtrl = ItemCtrlList[i];
            if (itemCtrl != null)
            {
                if (i >= temp.ContainerSize)
                {
                    itemCtrl.ChangeItem(null);
                    itemCtrl.SetDefaultButtonClick();
                }
                else
                {
                    if (i < temp.ItemList.Count)
                    {
                        itemCtrl.ChangeItem(temp.ItemList[i]);
                    }
                    else
                    {
                        itemCtrl.ChangeItem(null);
                    }

                    itemCtrl.SetDoubleClick(OnWarehouseItemDoubleClick, OnItemClick);
                }

                Transform LockSp = itemCtrl.rootTransform.Find("Lock");
                if(LockSp!=null)
                {
                    // i + 1 > ContainerSize is the same test as i >= ContainerSize, so the lock
                    // marker matches the branch above.
                    LockSp.gameObject.SetActive(i+1> WarehouseData.WarehouseList.ContainerSize);
                }
            }
        }
    }

    private void SetItemListDoubleClick(bool bActive)
    {
        // Only backpack children that carry a UIItemCtrl are changed. True makes a double-click
        // move the item into the warehouse and a single click show tips; false restores the
        // default click.
        for (int i = 0; i < BackPackList.childCount; i++)
        {
            Transform child = BackPackList.GetChild(i);
            UIItemCtrl itemCtrl = ComponetFactory.Inst.GetComponent<UIItemCtrl>(child.gameObject, null);
            if (itemCtrl != null)
            {
                if (bActive)
                {
                    itemCtrl.SetDoubleClick(OnWarehouseItemDoubleClick, OnItemClick);
                }
                else
                {
                    itemCtrl.SetDefaultButtonClick();
                }
            }
        }
    }

    private void OnItemClick(GameObject go)
    {
        // The previous selection held in PlayerDataPool.ItemCtrl is cleared before this control is
        // stored there, so only one item stays highlighted.
        if (GameManager.gameManager.PlayerDataPool.ItemCtrl != null)
        {
            GameManager.gameManager.PlayerDataPool.ItemCtrl.SetSelect(false);
        }

        UIItemCtrl itemCtrl = ComponetFactory.Inst.GetComponent<UIItemCtrl>(go, null);
        if (itemCtrl == null) { return; }
        if (itemCtrl.Item == null) { return; }

        itemCtrl.SetSelect(true);

        GameManager.gameManager.PlayerDataPool.ItemCtrl = itemCtrl;
        bool bLeft = true;
        // The slot position in UIRoot space picks the tip side. A slot right of centre moves half
        // the icon width inward and sets bLeft false; otherwise it moves half a width right. For
        // example, x = 200 with a 72-wide icon gives 164.
        Vector3 offset = UIRoot.list[0].transform.InverseTransformPoint(itemCtrl.rootTransform.position);
        if (offset.x > 0)
        {
            offset.x -= itemCtrl.m_QualityIcon.width / 2;
            bLeft = false;
        }
        else
        {
            offset.x += itemCtrl.m_QualityIcon.width / 2;
        }
        offset.y += itemCtrl.m_QualityIcon.height / 2;

        PopTip.Instance.ToPopItemTips(itemCtrl.Item, itemCtrl, offset, bLeft, false, true, CurIndex);
    }
	
	public static void AddOrRemoveWarehouseItem(CItemContainer Container, CItem vItem, bool bAdd)
    {
        // Items with no common-table row are ignored without a tip; items that the table marks as
        // not storable show tip 82002.
        if (null == vItem.GetCommonItemTab)
        {
            return;
        }

        if (!vItem.GetCommonItemTab.CanWarehouse)
        {
            MessageTipManager.ShowTips(82002);
            return;
        }


        // Equipment is refused as soon as Container has no free cell, before any stacking is
        // counted. The tip is 82000 when adding and 82001 when taking out.
        if (vItem.IsEquipMent() && Container.GetCanContainerSize() <= 0)
        {
            int code = bAdd ? 82000 : 82001;
            MessageTipManager.ShowTips(code);
            return;
        }

        // Free room in mergeable stacks is subtracted until it covers ItemCount. For example, 30
        // items with MaxStackSize 20 and stacks of 15 and 12 give 30 - 5 = 25, then 25 - 8 = 17 >
        // 0, so merging alone does not fit.
        List<CItem> itemList = Container.ItemList;
        int leftcount = vItem.ItemCount;
        bool hasEmptySpace = false;
        for (int i = 0; i < itemList.Count; i++)
        {
            if (ItemTool.CanMergeItem(itemList[i], vItem))
            {
                leftcount -= vItem.GetCommonItemTab.MaxStackSize - itemList[i].ItemCount;
                if (leftcount <= 0)
                {
                    hasEmptySpace = true;
                    break;
                }
            }
        }

        // Without enough stack room a free cell is required, so a partial merge plus one free cell
        // passes.
        if (!hasEmptySpace && Container.GetCanContainerSize() <= 0)
        {
            int code = bAdd ? 82000 : 82001;
            MessageTipManager.ShowTips(code);
            return;
        }

        // Only a request carrying the GUID is sent; no local container or slot is changed here.
        if (bAdd)
        {
            Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestAddItemToWarehouse msg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestAddItemToWarehouse();
            
            msg.ItemGuid = vItem.ItemGuid;
            NetworkSystem.Instance.SendMessage(msg);
			
        }
        else
        {
            Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestDeleteItemFromWarehouse msg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestDeleteItemFromWarehouse();
            msg.ItemGuid = vItem.ItemGuid;
            NetworkSystem.Instance.SendMessage(msg);
        }

    }

    private void OnCleanUpItem(int nWarehouseIndex)
    {
        // Negative indices are ignored; any other index rebuilds every slot from WarehouseData.
        if (nWarehouseIndex < 0) { return; }

        ResetWareHouse();
    }

    private int GetLockItemCount(GameObject go)
    {
        // Counts the locked cells from the first locked slot through the clicked one. With
        // ContainerSize 40, clicking slot 42 gives 42 - 40 + 1 = 3, and a GameObject not found
        // among the locked slots gives 1.
        int index = 0;
        for(int i = WarehouseData.WarehouseList.ContainerSize;i < ItemCtrlList.Length; i++)
        {
            if (ItemCtrlList[i].rootObj == go)
            {
                index = i - WarehouseData.WarehouseList.ContainerSize;
                break;
            }
        }
        return index + 1;
    }

    public void OnClickLockedItemToAddCapacity(GameObject go)
    {
        m_AddCount = GetLockItemCount(go);
        if (m_AddCount <= 0)
            return;

        // Keeps unlocking inside the 150-slot pool: with ContainerSize 140, a request for 11 is
        // refused.
        if(m_AddCount + WarehouseData.WarehouseList.ContainerSize > 150)
        {
            return;
        }
        // Highlights the cells about to be unlocked; CloseLockItemSelect removes the highlight
        // using the same m_AddCount.
        SetLockItemSelect(true, m_AddCount);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        ShowUnLockPanel();
    }
    
    private void ShowUnLockPanel()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        UnLockPanel.SetActive(true);
        UIManager.SetLabel(AddCountLabel, m_AddCount.ToString());
        int NeedCount = 0;
        int CurUnLockedCount = GameManager.gameManager.PlayerDataPool.WarehouseSizeUnLocked;
        // The cost sums ItemNum over Tab_PackageUnlock rows 1000 + k, where k runs from
        // WarehouseSizeUnLocked + 1 for m_AddCount steps, and missing rows add nothing. With 5
        // unlocked and 3 added, rows 1006, 1007 and 1008 are read.
        for (int i = CurUnLockedCount + 1; i < CurUnLockedCount + (m_AddCount + 1); i++)
        {
            int temp = 1000 + i;
            Tab_PackageUnlock unLockTe = DataInstance<Tab_PackageUnlock>.Instance.GetDataById(temp);
            if (unLockTe != null)
                NeedCount += unLockTe.ItemNum;
        }
        // The item already on AddItemCtrl is reused and cleared, then given the ItemID of the
        // table's first entry to display as the cost item.
        CItem item = AddItemCtrl.Item;
        if (item == null)
            item = new CItem();
        item.CleanUp();
        item.ItemId = DataInstance<Tab_PackageUnlock>.Instance.GetData().First().Value.ItemID;
        int HasCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(item.ItemId);
        AddItemCtrl.ChangeItem(item);
        string CountStr = HasCount.ToString();
        // The owned count is coloured when it is below the need; for example, in 2/5 the 2 is
        // coloured.
        if (HasCount < NeedCount)
        {
            CountStr= ChatTool.SetTextColor(ColorManager.UINeedGoldColor[1], CountStr);
        }
        AddItemCtrl.SetCountLabel("" + CountStr + "/" + NeedCount);
        Tab_CommonItem itemTab = DataInstance<Tab_CommonItem>.Instance.GetDataById(item.ItemId);
        if(itemTab!=null)
            UIManager.SetLabel(UnLockDesc, StrDictionary.GetClientDictionaryString("#{11655}", itemTab.Name));
    }
    
    public void OnCloseUnLockPanelBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        UnLockPanel.SetActive(false);
        CloseLockItemSelect();
    }
    
    public void OnUnLockBtnClick()
    {
        Tab_PackageUnlock unLockTe = null;
        int NeedCount = 0;
        int CurUnLockedCount = GameManager.gameManager.PlayerDataPool.WarehouseSizeUnLocked;
        // Same row range as ShowUnLockPanel; the first row found supplies the cost item and the
        // price for each missing item.
        for (int i = CurUnLockedCount + 1; i < CurUnLockedCount + (m_AddCount + 1); i++)
        {
            Tab_PackageUnlock temp = DataInstance<Tab_PackageUnlock>.Instance.GetDataById(i + 1000);
            if (temp != null)
            {
                NeedCount += temp.ItemNum;
                if (unLockTe == null)
                {
                    unLockTe = temp;
                }
            }
        }
        if (unLockTe == null)
        {
            return;
        }
        int HasCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(unLockTe.ItemID);
        // Missing items are priced at RequireValue each: needing 5, having 2 and a RequireValue of
        // 10 shows 30 in the confirm box. The box is given AddBackPack and CloseLockItemSelect as
        // callbacks.
        if (HasCount < NeedCount)
        {
            int NeedMoney = (NeedCount - HasCount) * unLockTe.RequireValue;
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
            MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{11623}", m_AddCount,
                NeedMoney), null, AddBackPack, CloseLockItemSelect, NGUIText.Alignment.Center, -1, -1, null, null, CloseLockItemSelect);
        }
        else
        {
            AddBackPack();
        }
        // The panel closes and the highlight clears right away, even while a confirm box is open.
        OnCloseUnLockPanelBtnClick();
    }
    
    private void AddBackPack()
    {
        // Clearing the highlight first means it is gone whether the request is sent or refused.
        CloseLockItemSelect();
        int NeedCount = 0;
        int CurUnLockedCount = GameManager.gameManager.PlayerDataPool.WarehouseSizeUnLocked;
        for (int i = CurUnLockedCount + 1; i < CurUnLockedCount + (m_AddCount + 1); i++)
        {
            Tab_PackageUnlock temp = DataInstance<Tab_PackageUnlock>.Instance.GetDataById(i + 1000);

            if (temp != null)
            {
                NeedCount += temp.ItemNum;
            }
        }
        
        // Recomputes the same need, but the cost item and price come from the table's first entry.
        // If money of RequireType cannot pay for the shortfall, UI 281 is shown and nothing is
        // sent.
        var infos = DataInstance<Tab_PackageUnlock>.Instance.GetData().First();
        int HasCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(infos.Value.ItemID);
        if (HasCount < NeedCount)
        {
            int NeedMoney = (NeedCount - HasCount) * infos.Value.RequireValue;
            if (GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(infos.Value.RequireType) < NeedMoney)
            {
                UIManager.ShowUI(281, null);
                return;
            }
        }
        GameManager.gameManager.SoundManager.PlaySoundEffect(22009, 1f);
        Shark.CG_Add_BackPack_Capacity msg = new Shark.CG_Add_BackPack_Capacity();
        msg.add_count = m_AddCount;
        msg.IsWarehouse = true;
        NetworkSystem.Instance.SendMessage(msg);
    }
    
    public void CloseLockItemSelect()
    {
        SetLockItemSelect(false, m_AddCount);
    }
    
    private void SetLockItemSelect(bool select, int count)
    {
        // Marks count slots starting at ContainerSize; for example, ContainerSize 40 and count 3
        // cover slots 40 to 42. The loop also stops at the end of the 150 slots.
        for (int i = WarehouseData.WarehouseList.ContainerSize; i < ItemCtrlList.Length; i++)
        {
            if (i - WarehouseData.WarehouseList.ContainerSize >= count)
                break;
            ItemCtrlList[i].SetSelect(select);
        }
    }
}
