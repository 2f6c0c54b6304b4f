/*
 * Drives a temporary backpack panel: a fixed grid of 20 item slots that mirrors the player's
 * temporary container. It lets the player select one item and claim it, or claim everything, and
 * it closes itself once the container is empty. Awake reads the widgets from the root object's
 * AttributeList by position, builds or reuses the slot objects, then subscribes to the container
 * update event and draws the first state. Each slot's object name carries its index, which the
 * click handler parses to find the matching item controller. The grid redraws whenever the update
 * event fires.
 */
using UnityEngine;
using System.Collections.Generic;
using Games.Item;
using Games.LogicObj;

public class UITmpBagCtrl : ComponentBase
{
    public GameObject m_TmpMainBag;                     //备用背包
    public GameObject m_ItemBG;

	public UIGrid m_Table;                              //物品位置
	public GameObject m_ItemPrefab;                     //物品预设
    public UIButton m_ReceiveBtn;                       //领取按钮    

    /// <summary>
    /// One controller per slot in grid order; a controller's index equals the number in its slot's
    /// name.
    /// </summary>
    private List<UIItemCtrl> m_ItemCtrlList;            //ItemCtrl缓存
    /// <summary>
    /// m_IsSelectItem and m_Index change together: both are set by a slot click and both are reset
    /// by SetAllItemSelectFalse.
    /// </summary>
    private bool m_IsSelectItem;
    private string ITEMNAME;                            //Item名称

    private GameObject m_OpenBtn;                       
    private int m_Index = -1;                            //选中项
    private Obj_MainPlayer ObjMP { get { return Singleton<ObjManager>.Instance.MainPlayer; } }

    public CItemContainer TmpBag { get { return GameManager.gameManager.PlayerDataPool.TmpBackPack; } }

    #region 初始化销毁
	public override void Awake()
	{
        // Order matters: InitAttr creates the controller list that InitItemCtrl fills, and the
        // first redraw in OnEnable needs that list filled. OnEnable and OnDisable are called by
        // hand here and in Dispose.
        InitAttr();
        InitItemCtrl();
        OnEnable();
	}
	
	public override void Dispose()
	{
        // Unsubscribes before the fields are nulled, so a later update event does not reach a
        // cleared controller list.
        OnDisable();
		
        m_TmpMainBag = null;
        m_ItemBG = null;
        m_Table = null;
		m_ItemPrefab = null;
		m_ReceiveBtn = null;
        m_ItemCtrlList = null;
        ITEMNAME = null;

        AttributeList al = this.rootObj.GetComponent<AttributeList>();
        // Removes the button listeners that InitAttr added.
        for (int i = 0; i < al.m_lstUIButton.Count; i++)
        {
            al.m_lstUIButton[i].onClick.Clear();
        }
		
	}
	#endregion
	
	#region 响应事件

    void OnEnable()
    {
        CEventManager.Instance.RegisterEvent(EEventType.UpdateTmpBagItem, UpdateTmpBag);
        UpdateTmpBag();
    }

    void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateTmpBagItem, UpdateTmpBag);
    }

	void InitAttr()
	{
		AttributeList al = this.rootObj.GetComponent<AttributeList>();
        // Widgets are read by fixed position, so the AttributeList must hold at least five objects
        // and four buttons in this order.
        m_TmpMainBag = al.m_lstGameObj[0];
        m_ItemBG = al.m_lstGameObj[1];
		m_Table = al.m_lstGameObj[2].GetComponent<UIGrid>();
		m_ItemPrefab = al.m_lstGameObj[3];
		m_ReceiveBtn = al.m_lstGameObj[4].GetComponent<UIButton>();

        // Clearing first keeps a repeated InitAttr from stacking duplicate click handlers.
        for (int i = 0; i < al.m_lstUIButton.Count; i++)
        {
            al.m_lstUIButton[i].onClick.Clear();
        }
        EventDelegate.Add(al.m_lstUIButton[0].onClick, OnCloseTmpBtnClick);
        EventDelegate.Add(al.m_lstUIButton[1].onClick, OnReceiveBtnClick);
        EventDelegate.Add(al.m_lstUIButton[2].onClick, OnOnceReceiveBtnClick);
        EventDelegate.Add(al.m_lstUIButton[3].onClick, OnInfoTipsBtnClick);

        ITEMNAME = "Item_";
        m_ItemCtrlList = new List<UIItemCtrl>();
	}

    /// <summary>
    /// 初始化Item控制脚本
    /// </summary>
    void InitItemCtrl()
    {        
        UIItemCtrl itemCtrl = null;
        GameObject nodeTarget = null;
        int childCount = 0;
        // Builds exactly 20 slots: existing grid children are reused in order and only missing
        // ones are instantiated from the prefab, so a grid with 25 children leaves the extra 5
        // unmanaged.
        for (int i = 0; i < 20; ++i)
		{
            nodeTarget = null;
            if(childCount < this.m_Table.transform.childCount)
            {
                nodeTarget = this.m_Table.transform.GetChild(childCount).gameObject;
            }
            if(nodeTarget == null)
            {
                nodeTarget = GameObject.Instantiate<GameObject>(this.m_ItemPrefab, this.m_Table.transform);
            }
            childCount = childCount + 1;
            itemCtrl = this.CheckAndAddComp<UIItemCtrl>(nodeTarget);
            itemCtrl.SetParam(false, false, false, false);
            itemCtrl.ClearDoubleClick();    //取消双击穿搓的功能

            // item选中点击
            UIEventListener.Get(nodeTarget).onClick = OnTmpButtonClick;
            // Naming the slot Item_i lets OnTmpButtonClick recover i from the name.
            itemCtrl.rootObj.name = ITEMNAME + i;

            m_ItemCtrlList.Add(itemCtrl);
        }
        // Lays out the slots again, including any newly instantiated ones.
        m_Table.Reposition();
    }
	#endregion
	
	#region 数据处理
    /// <summary>
    /// 更新备用背包
    /// </summary>
    void UpdateTmpBag()
    {
        // A missing list leaves the slots as they were and skips the auto-close check.
        if (this.TmpBag.GetList() == null)
        {
            return;
        }

        for (int i = 0; i < m_ItemCtrlList.Count; i++)
        {
            // Slots past the item count are emptied; items beyond the 20th are not displayed.
            if (i >= this.TmpBag.ItemList.Count)
            {
                m_ItemCtrlList[i].ChangeItem(null);
            }
            else
            {
                m_ItemCtrlList[i].ChangeItem(this.TmpBag.ItemList[i]);
            }
        }

        CheckCloseTmpBagUI();
    }

    /// <summary>
    /// 领取备用背包中的物品
    /// </summary>
    public void OnReceiveBtnClick()
    {
        // A claim needs a prior selection; m_Index is only valid while m_IsSelectItem is true.
        if (!m_IsSelectItem)
        {
            return;
        }
        if (this.ObjMP == null)
        {
            return;
        }
        CItem item = m_ItemCtrlList[m_Index].Item;
        if (item == null)
        {
            return;
        }
        // Looks the item up again by guid, so a slot still showing an item that has left the
        // container sends nothing.
        item = this.TmpBag.GetItemByGuid(item.ItemGuid);
        if (item == null)
        {
            return;
        }

        this.ObjMP.ReceiveTmpItem(item.ItemId, item.ItemGuid);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);		// 物品选择音效
    }

    /// <summary>
    /// 一件领取备用背包中的物品
    /// </summary>
    public void OnOnceReceiveBtnClick()
    {
        if (this.ObjMP == null)
        {
            return;
        }

        this.ObjMP.OnceReceiveTmpItem();
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);      // 物品选择音效
    }

    /// <summary>
    /// 小提示
    /// </summary>
    public void OnInfoTipsBtnClick()
    {
        string toolTipStr = StrDictionary.GetClientDictionaryString("#{11634}");
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{11635}"), toolTipStr, NGUIText.Alignment.Left);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);      // 按钮类音效
    }

    /// <summary>
    /// 关闭备用背包
    /// </summary>
    public void OnCloseTmpBtnClick()
    {
        UIManager.CloseUI(UIInfo.UITmpBag);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);      // 按钮类音效
    }

    /// <summary>
    /// 打开备用背包
    /// </summary>
    public void OnOpenTmpBagBtnClick(GameObject go)
    {
        this.m_OpenBtn = go;
        this.m_TmpMainBag.SetActive(true);
    }

    #endregion
	
	#region Item选中点击
    /// <summary>
    /// Item选中点击
    /// </summary>
    public void OnTmpButtonClick(GameObject go)
	{
		// For a slot named Item_7, the split gives Item and 7, so the index is 7; names with no
		// underscore or no number are ignored.
		string[] infos = go.name.Split('_');
		if (infos.Length < 2)
			return;

		int index = -1;
		if (!int.TryParse(infos[1], out index))
			return;

        // Clicking an empty slot leaves the current selection as it was.
        if (m_ItemCtrlList[index].Item == null)
			return;
  
        // Clears every highlight before marking the new one, so only one slot is selected at a
        // time.
        SetAllItemSelectFalse();
        m_ItemCtrlList[index].SetSelect(true);
        m_Index = index;
        m_IsSelectItem = true;
        m_ReceiveBtn.isEnabled = true;
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);      // 按钮类音效
	}

    /// <summary>
	/// 设置所有装备单元选中状态为false
	/// </summary>
    void SetAllItemSelectFalse()
	{
		m_IsSelectItem = false;
        for (int i = 0; i < m_ItemCtrlList.Count; i++)
			m_ItemCtrlList[i].SetSelect(false);
        m_Index = -1;
        // The claim button stays disabled until a slot with an item is clicked.
        m_ReceiveBtn.isEnabled = false;
	}

    /// <summary>
    /// 检测是否需要关闭备用背包
    /// </summary>
    void CheckCloseTmpBagUI()
    {
        List<CItem> ItemList = this.TmpBag.GetList();
        if (ItemList == null)
        {
            UIManager.CloseUI(UIInfo.UITmpBag);
            return;
        }
        else if (ItemList.Count == 0)
        {
            // An empty container closes the panel and also fires the next-proposal event with 1; a
            // null list only closes it.
            UIManager.CloseUI(UIInfo.UITmpBag);
            CEventManager.Instance.FireEvent<int>(EEventType.OpenNextForServerProposal, 1);
            return;
        }
    }
	#endregion
}
