/*
 * Drives the ShenShou equipment strengthening panel. The left grid lists the equipment of the
 * selected ShenShou units. The right grid shows bag items that can be fed to the chosen item, and
 * a preview shows the level, experience and attribute gain. Picking a left entry sets CurItem and
 * rebuilds the bag list, which clears DecomposeList and recomputes the preview. Bag clicks,
 * select-all, the filter mask and the double toggle each change DecomposeList or a flag, then
 * refresh the preview and buttons. Strengthening sends CurItem plus the feed guids, and the
 * Strengthen_Result event then refreshes that entry, the bag and the preview.
 */
using UnityEngine;
using Shark;
using System.Collections.Generic;
using ixlavo.hotfix;


public class ShenShouEquipUILogic : ComponentBase
{
	/// <summary>
	/// Resolved on every access rather than cached, so the panel reads whatever data the pool holds
	/// at that moment.
	/// </summary>
	ShenShouData ShenShouData { get { return GameManager.gameManager.PlayerDataPool.ShenShouData; } }
	/// <summary>
	/// Template for left-list entries, cloned by InitLeftPanel when the grid has fewer children
	/// than items.
	/// </summary>
	GameObject EquipUnit;
	UIGrid EquipList;
	UIScrollView ScrollView;
	UILabel NoneEquipDesc;
	/// <summary>
	/// Item controller for the large preview of CurItem, taken from attribute slot 4.
	/// </summary>
	ShenShouItemCtrl ItemCtrl;
	UILabel CurLevel;
	UILabel NextLevel;
	UIProgressBar ExpBar;
	UIProgressBar AddExpBar;
	UILabel ExpLabel;
	UILabel Attr;
	GameObject MaxLevel;
	GameObject ItemUnit;
	/// <summary>
	/// Reused grid of bag slots, one ShenShouItemCtrl per child; a slot whose Item is null is
	/// empty.
	/// </summary>
	WrapScrollViewContent ItemList;
	GameObject MaskPanel;
	Transform MaskList;
	UIScrollView MaskScrollView;
	UILabel MaskLabel;
	GameObject SelectAll;
	UIButton StrengthenBtn;
	UIButton DoubleStrengthenBtn;
	GameObject DoubleSp;
	UILabel DoubleLabel;
	GameObject DecomposeEffectPrefab;
	Transform DecomposeEffectParent;
	private GameObject m_GoldItem = null;
	private GameObject m_ParentForGoldItem = null;

	/// <summary>
	/// Equipped item that the preview and the strengthen request target; null until a left entry is
	/// picked, and ResetEquipPanel treats null as nothing selected.
	/// </summary>
	GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem CurItem = null;
	/// <summary>
	/// Cost of a double strengthen, written by ResetStrengthenBtn while IsDouble is on and compared
	/// with GetMoney_YuanBao before sending.
	/// </summary>
	int MoneyCost = 0;
	bool IsSelectAll = false;
	/// <summary>
	/// Double mode doubles the exp of feed items at Level 0 or below and charges their DoubleCost;
	/// it is stored in PlayerPreferenceData.
	/// </summary>
	bool IsDouble = false;
	/// <summary>
	/// All equipment of the selected units, sorted by SortEquip; index i matches the i-th child of
	/// EquipList, which UpdateRedPoint relies on.
	/// </summary>
	List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem> EquipItemList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem>();
	/// <summary>
	/// Bag items chosen as feed for CurItem; emptied whenever the bag list is rebuilt or select-all
	/// is set.
	/// </summary>
	List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem> DecomposeList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem>();
	/// <summary>
	/// Filtered and sorted bag contents; bag slot i shows BagItem[i].
	/// </summary>
	List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem> BagItem = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem>();

	GameObject DecomposeEffect;
	AttributeList m_attlist;

	/// <summary>
	/// InitBind must come first because InitClick attaches to the objects it finds. InitBagSize
	/// must precede OnEnable, because the first PanelOnEnale fills the slots it creates. OnEnable
	/// and Start are called directly, so the first refresh happens inside Awake.
	/// </summary>
	public override void Awake()
	{
		InitBind();
		InitClick();
		// The instance stays hidden until OnStrengthenShenShou toggles it to play.
		DecomposeEffect = GameObject.Instantiate(DecomposeEffectPrefab, DecomposeEffectParent) as GameObject;
		DecomposeEffect.SetActive(false);
		// The saved double choice is restored before the first refresh, so the cost and exp
		// preview use it.
		IsDouble = PlayerPreferenceData.ShenShouDouble;
		DoubleSp.SetActive(IsDouble);
		InitBagSize();
		OnEnable();
		Start();
	}

	void Start()
	{
		// NGUITools.AddChild instantiates m_GoldItem under m_ParentForGoldItem; the money widget
		// found in it is then set to show gold only.
		NGUITools.AddChild(this.m_ParentForGoldItem, this.m_GoldItem);
		this.m_ParentForGoldItem.transform.GetComponentInChildren<UIMoneyOpt>().InitBtn(MONEYTYPE.MONEY_GOLD, MONEYTYPE.MONEY_INVALID, MONEYTYPE.MONEY_INVALID, MONEYTYPE.MONEY_INVALID);
	}

	/// <summary>
	/// Each listener added here is removed by OnDisable; every enable also rebuilds the panel from
	/// current data.
	/// </summary>
	public void OnEnable()
	{
		CEventManager.Instance.RegisterEvent<long>(EEventType.Strengthen_Result, OnStrengthenShenShou);
		CEventManager.Instance.RegisterEvent<long>(EEventType.ShenShouPanel_OpenEquipPanel, OnSelectEquip);
		PanelOnEnale();
	}

	public void OnDisable()
	{
		CEventManager.Instance.UnRegisterEvent<long>(EEventType.Strengthen_Result, OnStrengthenShenShou);
		CEventManager.Instance.UnRegisterEvent<long>(EEventType.ShenShouPanel_OpenEquipPanel, OnSelectEquip);
		DecomposeEffect.SetActive(false);
	}

	/// <summary>
	/// Runs OnDisable first so the event handlers are unregistered, strips button click handlers,
	/// then nulls every reference the panel holds.
	/// </summary>
	public override void Dispose ()
	{
        this.OnDisable();
        for (int i = 0; i < 7; i++)
        {
            Utils.RemoveButtonOnClickEnvent(m_attlist.m_lstUIButton[i]);
        }

        for (int i = 0; i < 5; ++i)
        {
            Utils.RemoveButtonOnClickEnvent(MaskList.GetChild(i).GetComponent<UIButton>());
        }

        this.EquipUnit = null;
        this.EquipList = null;
        this.ScrollView = null;
        this.NoneEquipDesc = null;
        this.ItemCtrl = null;
        this.CurLevel = null;
        this.NextLevel = null;
        this.ExpBar = null;
        this.AddExpBar = null;
        this.ExpLabel = null;
        this.Attr = null;
        this.MaxLevel = null;
        this.ItemUnit = null;
        this.ItemList = null;
        this.MaskPanel = null;
        this.MaskList = null;
        this.MaskScrollView = null;
        this.MaskLabel = null;
        this.SelectAll = null;
        this.StrengthenBtn = null;
        this.DoubleStrengthenBtn = null;
        this.DoubleSp = null;
        this.DoubleLabel = null;
        this.DecomposeEffectPrefab = null;
        this.DecomposeEffectParent = null;
        this.m_GoldItem = null;
        this.m_ParentForGoldItem = null;
        this.CurItem = null;
        this.EquipItemList = null;
        this.DecomposeList = null;
        this.BagItem = null;
        this.DecomposeEffect = null;
        this.m_attlist = null;
	}

	

	/// <summary>
	/// Buttons 5 and 6 share one handler, because plain and double strengthen differ only in
	/// IsDouble, which the handler reads. The first five MaskList children are the filter options.
	/// </summary>
	void InitClick()
	{
		UIEventListener.Get(m_attlist.m_lstUIButton[1].gameObject).onClick = OnHelpBtnClick;
		UIEventListener.Get(m_attlist.m_lstUIButton[2].gameObject).onClick = OnMaskBtnClick;
		for (int i = 0; i < 5; ++i)
		{
			UIEventListener.Get(MaskList.GetChild(i).gameObject).onClick = OnSelectMaskBtnClick;
		}
		UIEventListener.Get(m_attlist.m_lstUIButton[3].gameObject).onClick = OnCloseMaskPanelBtnClick;
		UIEventListener.Get(m_attlist.m_lstUIButton[4].gameObject).onClick = OnSelectAllBtnClick;
		UIEventListener.Get(m_attlist.m_lstUIButton[5].gameObject).onClick = OnStrengthenBtnClick;
		UIEventListener.Get(m_attlist.m_lstUIButton[6].gameObject).onClick = OnStrengthenBtnClick;
		UIEventListener.Get(m_attlist.m_lstUIButton[7].gameObject).onClick = OnDoubleBtnClick;
	}

	void InitBind()
	{
	    // Widgets are fetched by fixed index from the AttributeList on the root, so these indices
	    // must match the order of that list.
	    m_attlist =rootTransform.GetComponent<AttributeList>();
        EquipUnit = m_attlist.m_lstGameObj[0];
        CheckAndAddComp<ShenShouItemCtrl>(EquipUnit.transform.Find("Item").gameObject);
        EquipList = m_attlist.m_lstGameObj[1].GetComponent<UIGrid>();
		ScrollView = m_attlist.m_lstGameObj[2].GetComponent<UIScrollView>();
        NoneEquipDesc = m_attlist.m_lstGameObj[3].GetComponent<UILabel>();
        CheckAndAddComp<ShenShouItemCtrl>(m_attlist.m_lstGameObj[4]);

        CheckAndAddComp<ShenShouItemCtrl>(m_attlist.m_lstGameObj[12]);

        ItemCtrl = CheckAndAddComp<ShenShouItemCtrl>(m_attlist.m_lstGameObj[4]);
        CurLevel = m_attlist.m_lstGameObj[5].GetComponent<UILabel>();
        NextLevel = m_attlist.m_lstGameObj[6].GetComponent<UILabel>();
        ExpBar = m_attlist.m_lstGameObj[7].GetComponent<UIProgressBar>();
        AddExpBar = m_attlist.m_lstGameObj[8].GetComponent<UIProgressBar>();
        ExpLabel = m_attlist.m_lstGameObj[9].GetComponent<UILabel>();
        Attr = m_attlist.m_lstGameObj[10].GetComponent<UILabel>();
        MaxLevel = m_attlist.m_lstGameObj[11];
        ItemUnit = m_attlist.m_lstGameObj[12];
		// Clears the button's own onClick list so only the UIEventListener handler fires;
		// InitBagSize does the same for each clone.
		ItemUnit.GetComponent<UIButton>().onClick.Clear();
		UIEventListener.Get(ItemUnit).onClick = OnBagItemBtnClick;
        ItemList = CheckAndAddComp<WrapScrollViewContent>(m_attlist.m_lstGameObj[13]);
		ItemList.Init(72, null);
        MaskPanel = m_attlist.m_lstGameObj[14];
        MaskList = m_attlist.m_lstGameObj[15].transform;
        MaskScrollView = m_attlist.m_lstGameObj[16].GetComponent<UIScrollView>();
        MaskLabel = m_attlist.m_lstGameObj[17].GetComponent<UILabel>();
        SelectAll = m_attlist.m_lstGameObj[18];
        StrengthenBtn = m_attlist.m_lstGameObj[19].GetComponent<UIButton>();
        DoubleStrengthenBtn = m_attlist.m_lstGameObj[20].GetComponent<UIButton>();
        DoubleSp = m_attlist.m_lstGameObj[21];
        DoubleLabel = m_attlist.m_lstGameObj[22].GetComponent<UILabel>();
        DecomposeEffectPrefab = m_attlist.m_lstGameObj[23];
        DecomposeEffectParent = m_attlist.m_lstGameObj[24].transform;
		m_GoldItem = m_attlist.m_lstGameObj[25];
		m_ParentForGoldItem = m_attlist.m_lstGameObj[26];
	}

	/// <summary>
	/// 界面显示
	/// </summary>
	void PanelOnEnale()
	{
		// The preview starts empty until the first left entry is selected below.
		CurItem = null;
		InitLeftPanel();
		// 右边背包部分
		ItemMask = -1;
		UIManager.SetLabel(MaskLabel, MaskList.transform.Find("-1").Find("Label").GetComponent<UILabel>().text);
		// Auto-selects the first entry, which also fills the bag through ResetBagList.
		if (EquipItemList.Count > 0)
			OnShenShouEquipUnitBtnClick(EquipList.transform.GetChild(0).gameObject);
		// Select-all is cleared after the bag fill, which also empties DecomposeList.
		SetSelectAll(false);
		ResetStrengthenBtn();
		ResetEquipPanel();
	}

	/// <summary>
	/// Selects the left entry whose name equals the guid, then scrolls to it. Row 0 needs no
	/// scroll, so only later rows move; iIndex 3 with cellHeight 100 gives an offset of 300. With
	/// no match, iIndex stays -1 and nothing changes.
	/// </summary>
	void OnSelectEquip(long lGuid)
	{
		int iIndex = -1;
		for (int i = 0; i < EquipList.transform.childCount; i++)
		{
			Transform child = EquipList.transform.GetChild(i);
			if (child.name == lGuid.ToString())
			{
				iIndex = i;
				OnShenShouEquipUnitBtnClick(child.gameObject);
				break;
			}
		}
		if (iIndex > 0)
		{
			UIManager.SetScrollViewOffset(ScrollView, EquipList.cellHeight * iIndex, true);
			ScrollView.RestrictWithinBounds(true);
		}
	}

	/// <summary>
	/// Server result of a strengthen: redraws the matching left entry from EquipItemList, then
	/// clears the selection, rebuilds the bag and replays the effect.
	/// </summary>
	void OnStrengthenShenShou(long lGuid)
	{
		Transform trans = EquipList.transform.Find(lGuid.ToString());
		if (trans != null)
		{
			for (int i = 0; i < EquipItemList.Count; ++i)
			{
				if (EquipItemList[i].Guid == lGuid)
				{
					ResetItemUnit(trans, EquipItemList[i]);
					break;
				}
			}
		}
		ResetEquipPanel();
		// SetSelectAll(false) runs before ResetBagList, so the rebuilt bag is not auto-selected.
		SetSelectAll(false);
		ResetBagList();
		// Turning it off and on restarts the effect even if it is still active from an earlier
		// strengthen.
		DecomposeEffect.SetActive(false);
		DecomposeEffect.SetActive(true);
	}

	/// <summary>
	/// 左侧点击select选择物品
	/// </summary>
	public void OnShenShouEquipUnitBtnClick(GameObject go)
	{
		// Entry names are guids set by InitLeftPanel; an object whose name is not numeric is
		// ignored.
		long vGuid = -1;
		if (!long.TryParse(go.name, out vGuid))
			return;
		GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem item = null;
		for (int i = 0; i < EquipItemList.Count; ++i)
		{
			if (EquipItemList[i].Guid == vGuid)
			{
				item = EquipItemList[i];
				break;
			}
		}
		if (item == null)
			return;
		CurItem = item;
		// Re-enables every entry and then disables the clicked one, marking it as the selected
		// entry.
		ClearAllBtn();
		UIButton btn = go.GetComponent<UIButton>();
		if (btn != null)
			btn.isEnabled = false;
		ItemCtrl.SetItem(CurItem);
		// Changing the target rebuilds the bag, which drops any feed chosen for the previous item.
		ResetBagList();
	}

	void ClearAllBtn()
	{
		for (int i = 0; i < EquipList.transform.childCount; ++i)
		{
			UIButton btn = EquipList.transform.GetChild(i).GetComponent<UIButton>();
			if (btn != null)
				btn.isEnabled = true;
		}
	}

	public void OnMaskBtnClick(GameObject go)
	{
		MaskPanel.SetActive(true);
		MaskScrollView.ResetPosition();
	}

	/// <summary>
	/// Bag filter: -1 shows all; 0 keeps only items with Component 0 or lower; a positive value
	/// keeps items whose Quality is at most that value, e.g. 3 keeps Quality 1 to 3.
	/// </summary>
	int ItemMask = -1;

	/// <summary>
	/// 选择过滤条件
	/// </summary>
	public void OnSelectMaskBtnClick(GameObject go)
	{
		int iSelect = -1;
		// Option names hold their filter value.
		if (!int.TryParse(go.name, out iSelect))
			return;
		ItemMask = iSelect;
		UIManager.SetLabel(MaskLabel, go.transform.Find("Label").GetComponent<UILabel>().text);
		ResetBagList();
		MaskPanel.SetActive(false);
	}

	/// <summary>
	/// 关闭遮罩
	/// </summary>
	public void OnCloseMaskPanelBtnClick(GameObject go)
	{
		MaskPanel.SetActive(false);
	}

	/// <summary>
	/// 右侧点击背包物品
	/// </summary>
	public void OnBagItemBtnClick(GameObject go)
	{
		
		// Clicks on empty slots do nothing. Selecting is refused with a tip while CurItem cannot
		// be strengthened; deselecting is always allowed.
		ShenShouItemCtrl item = CheckAndAddComp<ShenShouItemCtrl>(go);
		if (item == null)
			return;
		if (item.Item == null)
			return;
		if (!item.IsSelect)
		{
			if (CurItem != null && !ShenShouData.CanStrengthenItem(CurItem))
			{
				MessageTipManager.ShowTips(7104);
				return;
			}
			// The Contains check keeps DecomposeList free of duplicates.
			if (!DecomposeList.Contains(item.Item))
				DecomposeList.Add(item.Item);
			item.SetSelect(true);
		}
		else
		{
			item.SetSelect(false);
			if (DecomposeList.Contains(item.Item))
				DecomposeList.Remove(item.Item);
		}
		ResetEquipPanel();
	}

	/// <summary>
	/// 全选
	/// </summary>
	public void OnSelectAllBtnClick(GameObject go)
	{
		// SetSelectAll rebuilds DecomposeList from the slots, replacing any single picks.
		SetSelectAll(!IsSelectAll);
		ResetEquipPanel();
	}

	/// <summary>
	/// 设置全选
	/// </summary>
	void SetSelectAll(bool bSelect)
	{
		// Walks the bag slots in order and stops at the first empty one, since ResetBagList fills
		// slots from 0 with no gaps.
		IsSelectAll = bSelect;
		SelectAll.SetActive(bSelect);
		DecomposeList.Clear();
		for (int i = 0; i < ItemList.rootTransform.childCount; ++i)
		{
			ShenShouItemCtrl item = CheckAndAddComp<ShenShouItemCtrl>(ItemList.rootTransform.GetChild(i).gameObject);
			if (item != null)
			{
				if (item.Item == null)
					break;
				item.SetSelect(bSelect);
				if (bSelect)
					DecomposeList.Add(item.Item);
			}
		}
	}

	/// <summary>
	/// 选择双倍
	/// </summary>
	public void OnDoubleBtnClick(GameObject go)
	{
		// The setting is saved after the preview has been recomputed with it.
		IsDouble = !IsDouble;
		DoubleSp.SetActive(IsDouble);
		ResetEquipPanel();
		PlayerPreferenceData.ShenShouDouble = IsDouble;
	}

	/// <summary>
	/// 强化点击
	/// </summary>
	public void OnStrengthenBtnClick(GameObject go)
	{
		// Nothing selected to feed, or CurItem at max level, means no request is sent.
		if (DecomposeList.Count <= 0)
			return;
		if (!ShenShouData.CanStrengthenItem(CurItem))
			return; 
		// Only double mode costs money; MoneyCost holds the total from the last
		// ResetStrengthenBtn.
		if (IsDouble)
		{
			int CurMoney = GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao();
			if (MoneyCost > CurMoney)
			{
				// 元宝不足
				UIManager.ShowUI(281, null);
				return;
			}
		}
		// Any feed item with Quality 5 or higher makes the whole request wait for one confirmation
		// box. OK sends DecomposeList as it stands at that moment; cancel sends nothing.
		for (int i = 0; i < DecomposeList.Count; ++i)
		{
			//是否提示
			Tab_ShenShouEquipBase config = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(DecomposeList[i].Id);
			if (config != null)
			{
				if (config.Quality >= 5)
				{
					MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{7121}"), null, delegate()
					{
						StrengthenShenShouEquip();
					});
					return;
				}
			}
		}
		StrengthenShenShouEquip();
	}

	void StrengthenShenShouEquip()
	{
		// Carries CurItem's guid and every feed guid in list order; IsDouble is set only in double
		// mode. The result comes back through Strengthen_Result.
		GC_DispatchEventList.GC_SearchFriend_Ret.CG_StrengthenShenShouItem_Ask ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_StrengthenShenShouItem_Ask();
		ask.Guid = CurItem.Guid;
		for (int i = 0; i < DecomposeList.Count; ++i)
		{
			ask.List.Add(DecomposeList[i].Guid);
		}
		if (IsDouble)
			ask.IsDouble = true;
		NetworkSystem.Instance.SendMessage(ask);
	} 

	/// <summary>
	/// 帮助
	/// </summary>
	public void OnHelpBtnClick(GameObject go)
	{
		string strContent = StrDictionary.GetClientDictionaryString("#{7110}");
		HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{7111}"), strContent);
	}

	/// <summary>
	/// 初始化左侧装备栏
	/// </summary>
	void InitLeftPanel()
	{
		// Rebuilt from the selected units each time. Grid children are reused by index and surplus
		// ones hidden, so entries are never destroyed here.
		EquipItemList.Clear();
		for (int i = 0; i < ShenShouData.ShenShouSelectList.Count; ++i)
		{
			GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouUnit unit = ShenShouData.GetShenShouUnitById(ShenShouData.ShenShouSelectList[i]);
			if (unit != null)
				EquipItemList.AddRange(unit.Equipment);
		}
		// Counts the entries filled; children from this index onward are hidden.
		int iLast = 0;
		NoneEquipDesc.gameObject.SetActive(EquipItemList.Count <= 0);
		if (EquipItemList.Count <= 0)
			UIManager.SetLabel(NoneEquipDesc, StrDictionary.GetClientDictionaryString("#{7107}"));
		else
		{
			EquipItemList.Sort(SortEquip);
			for (int i = 0; i < EquipItemList.Count; ++i)
			{
				GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem item = EquipItemList[i];

				GameObject entry = null;
				if (i < EquipList.transform.childCount)
				{
					entry = EquipList.transform.GetChild(i).gameObject;
					entry.SetActive(true);
				}
				if (entry == null)
					entry = GameObject.Instantiate(EquipUnit, EquipList.transform) as GameObject;
				// The guid is stored as the name so click and event handlers can map an entry back
				// to its item.
				entry.name = item.Guid.ToString();
				UIEventListener.Get(entry).onClick = OnShenShouEquipUnitBtnClick;
				ResetItemUnit(entry.transform, item);
				iLast++;
			}
		}
		for (int i = iLast; i < EquipList.transform.childCount; i++)
		{
			EquipList.transform.GetChild(i).gameObject.SetActive(false);
		}
		EquipList.Reposition();
		ScrollView.ResetPosition();
	}

	/// <summary>
	/// Orders by higher Quality first, then lower Component, then more stars; an item with no
	/// config sorts after one that has it. Example: Quality 4 comes before Quality 3, and between
	/// two Quality 4 items Component 1 comes before Component 2.
	/// </summary>
	int SortEquip(GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem vItem1, GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem vItem2)
	{
		Tab_ShenShouEquipBase config1 = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(vItem1.Id);
		if (config1 == null)
			return 1;
		Tab_ShenShouEquipBase config2 = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(vItem2.Id);
		if (config2 == null)
			return -1;
		if (config1.Quality != config2.Quality)
		{
			if (config1.Quality > config2.Quality)
				return -1;
			else
				return 1;
		}
		//按位置分
		if (config1.Component != config2.Component)
		{
			if (config1.Component > config2.Component)
				return 1;
			else
				return -1;
		}
		if (vItem1.StarCount != vItem2.StarCount)
		{
			if (vItem1.StarCount > vItem2.StarCount)
				return -1;
			else
				return 1;
		}
		return 0;
	}

	/// <summary>
	/// Redraws one left entry: the icon under "Item", and the label under "Name" as the config name
	/// plus "+" and level, e.g. "Name+7", coloured by quality. Missing children are skipped.
	/// </summary>
	void ResetItemUnit(Transform trans, GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem vItem)
	{
		Transform child = trans.Find("Item");
		if (child != null)
		{
			ShenShouItemCtrl item = CheckAndAddComp<ShenShouItemCtrl>(child.gameObject);
			if (item != null)
				item.SetItem(vItem);
		}
		child = trans.Find("Name");
		if (child != null)
		{
			Tab_ShenShouEquipBase config = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(vItem.Id);
			if (config != null)
			{
				UILabel label = child.GetComponent<UILabel>();
				UIManager.SetLabel(label, config.Name + "+" + vItem.Level);
				UIManager.SetLabelColorByQuality(label, config.Quality);
			}
		}
	}

	/// <summary>
	/// 刷新右侧装备信息
	/// </summary>
	void ResetEquipPanel()
	{
		// The item view and level header follow CurItem; the gain bar starts hidden and shows only
		// for a positive gain.
		ItemCtrl.rootObj.SetActive(CurItem != null);
		CurLevel.transform.parent.gameObject.SetActive(CurItem != null);
		AddExpBar.gameObject.SetActive(false);
		if (CurItem == null)
		{
		    ExpBar.Set(0, true);
			UIManager.SetLabel(ExpLabel, "0/0");
			Attr.gameObject.SetActive(false);
			return;
		}
		Tab_ShenShouEquipBase equipConfig = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(CurItem.Id);
		if (equipConfig == null)
			return;
		// Level rows are keyed as Component * 1000 + level, e.g. Component 3 at Level 12 reads row
		// 3012.
		Tab_ShenShouEquipLevelUp levelConfig = DataInstance<Tab_ShenShouEquipLevelUp>.Instance.GetDataById(equipConfig.Component * 1000 + CurItem.Level);
		if (levelConfig == null)
			return;
		// An item that cannot be strengthened is shown as max level throughout.
		bool isMaxLvl = !ShenShouData.CanStrengthenItem(CurItem);
		int iGainExp = 0;
		// Sums the feed exp. In double mode only items at Level 0 or below count twice, the same
		// items ResetStrengthenBtn charges for. Example: two level-0 items worth 50 each give 200
		// doubled, 100 otherwise.
		for (int i = 0; i < DecomposeList.Count; ++i)
		{
			GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem item = DecomposeList[i];
			int iExp =  ShenShouData.GetDecomposeExp(item);
			if (IsDouble && item.Level <= 0)
				iExp *= 2;
			iGainExp += iExp;
		}
		// The preview level is at least one above the current level, even if the gain does not
		// reach the next level.
		int iCurrLevel = ShenShouData.GetLevelGainExp(CurItem, iGainExp);
		iCurrLevel = Mathf.Max(iCurrLevel, CurItem.Level + 1);
		CurLevel.gameObject.SetActive(!isMaxLvl);
		NextLevel.gameObject.SetActive(!isMaxLvl);
		if (!isMaxLvl)
		{
			UIManager.SetLabel(CurLevel, "+" + CurItem.Level);
			UIManager.SetLabel(NextLevel, "+" + iCurrLevel);
		}
		// Fill is current exp over the level requirement, e.g. 30 of 120 gives 0.25; at max level
		// the bar is full.
		ExpBar.Set(isMaxLvl ? 1 : (float)CurItem.Exp / levelConfig.Exp);
		if (!isMaxLvl)
		{
			string strExp = CurItem.Exp.ToString();
			AddExpBar.gameObject.SetActive(iGainExp > 0);
			if (iGainExp > 0)
			{
				strExp += ChatTool.SetTextColor(ColorManager.ItemQualityColor[0], "+" + iGainExp.ToString());
				// Shows current plus gained exp over the requirement, e.g. (30 + 60) / 120 gives
				// 0.75.
				AddExpBar.Set((float)(iGainExp + CurItem.Exp) / levelConfig.Exp);
			}
			strExp += "/" + levelConfig.Exp;
			UIManager.SetLabel(ExpLabel, strExp);
		}
		else
			UIManager.SetLabel(ExpLabel, "MAX(" + StrDictionary.GetClientDictionaryString("#{1669271}") + CurItem.Exp + ")");
		Attr.gameObject.SetActive(!isMaxLvl);
        MaxLevel.SetActive(isMaxLvl);
        if (!isMaxLvl)
        {
            // Compares the first attribute of the current level row with the preview level row. If
            // the preview row is missing, iAttrName stays -1 and the attribute text is not
            // updated.
            int iCurr = 0;
            int iNext = 0;
            int iAttrName = -1;
            Tab_ShenShouEquipLevelUp config = DataInstance<Tab_ShenShouEquipLevelUp>.Instance.GetDataById(equipConfig.Component * 1000 + CurItem.Level);
            if (config != null)
                iCurr = config.AttrValueList[0];
            Tab_ShenShouEquipLevelUp config1 = DataInstance<Tab_ShenShouEquipLevelUp>.Instance.GetDataById(equipConfig.Component * 1000 + iCurrLevel);
            if (config1 != null)
            {
                iNext = config1.AttrValueList[0];
                iAttrName = config1.AttrIdList[0];
            }
            if (iAttrName >= 0)
            {
                // The attribute id is used as a dictionary key in the form "#{id}".
                UIManager.SetLabel(Attr, StrDictionary.GetClientDictionaryString("#{"+iAttrName+"}")); 
                Transform trans =Attr.transform.Find("AttrValue");
                if (trans != null)
                {
                    UIManager.SetLabel(trans.GetComponent<UILabel>(), ChatTool.SetTextColor(ColorManager.UITextColor[1], iCurr.ToString()) + ChatTool.SetTextColor("[007c00]", " +" + (iNext - iCurr).ToString()));
                }
            }
        }
		// The button state and red points are recomputed after every preview change.
		ResetStrengthenBtn();
		UpdateRedPoint();
	}

	/// <summary>
	/// 初始化背包
	/// </summary>
	void InitBagSize()
	{
		// Grows the bag to 81 slots; existing children count toward the total, so a repeat call
		// adds none.
		int Max = 81;
		for (int i = 0; i < Max; ++i)
		{
			if (i >= ItemList.rootTransform.childCount)
			{
				GameObject go = GameObject.Instantiate(ItemUnit, ItemList.rootTransform) as GameObject;
				go.GetComponent<UIButton>().onClick.Clear();
				UIEventListener.Get(go).onClick = OnBagItemBtnClick;
			}
		}
	}

	/// <summary>
	/// Filters by ItemMask, sorts, then fills every slot in order, with null past the end of
	/// BagItem. DecomposeList is refilled only when select-all is on, so single picks do not
	/// survive a rebuild.
	/// </summary>
	void ResetBagList()
	{
		BagItem.Clear();
		for (int i = 0; i < ShenShouData.ShenShouBagList.Count; ++i)
		{
			GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem item = ShenShouData.ShenShouBagList[i];
			if (ItemMask >= 0)
			{
				Tab_ShenShouEquipBase config = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(item.Id);
				// Items without a config are dropped only while a filter is active.
				if (config == null)
					continue;
				if (ItemMask == 0 && config.Component > 0)
					continue;
				else if (ItemMask > 0 && config.Quality > ItemMask)
					continue;
			}
			BagItem.Add(item);
		}
		BagItem.Sort(SortBagItem);
		DecomposeList.Clear();
		for (int i = 0; i < ItemList.rootTransform.childCount; ++i)
		{
			GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem item = null;
			if (i < BagItem.Count)
				item = BagItem[i];
			ShenShouItemCtrl itemCtrl = CheckAndAddComp<ShenShouItemCtrl>(ItemList.rootTransform.GetChild(i).gameObject);
			if (itemCtrl != null)
			{
				itemCtrl.SetItem(item);
				if (IsSelectAll && item != null)
				{
					DecomposeList.Add(item);
					itemCtrl.SetSelect(true);
				}
			}
		}
		ResetEquipPanel();
	}

	/// <summary>
	/// Orders items with a negative Component first, then by higher Level, higher Quality, fewer
	/// stars, then lower Component. Example: of two level-2, Quality 3 items with 1 and 2 stars,
	/// the 1-star item comes first.
	/// </summary>
	int SortBagItem(GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem vItem1, GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem vItem2)
	{
		Tab_ShenShouEquipBase config1 = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(vItem1.Id);
		if (config1 == null)
			return 1;
		Tab_ShenShouEquipBase config2 = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(vItem2.Id);
		if (config2 == null)
			return -1;
		//装备优先
		if (config1.Component != config2.Component)
		{
			if (config1.Component < 0)
				return -1;
			if (config2.Component < 0)
				return 1;
		}
		//按等级分
		if (vItem1.Level != vItem2.Level)
		{
			if (vItem1.Level > vItem2.Level)
				return -1;
			else
				return 1;
		}
		//按质量分
		if (config1.Quality != config2.Quality)
		{
			if (config1.Quality > config2.Quality)
				return -1;
			else
				return 1;
		}
		//按增益次数
		if (vItem1.StarCount != vItem2.StarCount)
		{
			if (vItem1.StarCount > vItem2.StarCount)
				return 1;
			else
				return -1;
		}
		if (config1.Component != config2.Component)
		{
			if (config1.Component > config2.Component)
				return 1;
			else
				return -1;
		}
		return 0;
	}

	/// <summary>
	/// 6.强化按钮是否有效与禁用
	/// </summary>
	void ResetStrengthenBtn()
	{
		// Adds the DoubleCost of feed items at Level 0 or below, so higher-level feed costs
		// nothing even in double mode. Example: DoubleCost 10 and 20 give 30.
		int Cost = 0;
		if (IsDouble)
		{
			for (int i = 0; i < DecomposeList.Count; ++i)
			{
				GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem item = DecomposeList[i];
				if (item.Level <= 0)
				{
					Tab_ShenShouEquipBase config = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(item.Id);
					if (config != null)
						Cost += config.DoubleCost;
				}
			}
		}
		// The double button shows only for a positive cost; with double on but only levelled feed,
		// the plain button shows.
		bool bShowDouble = Cost > 0;
		StrengthenBtn.gameObject.SetActive(!bShowDouble);
		DoubleStrengthenBtn.gameObject.SetActive(bShowDouble);
		if (IsDouble)
		{
			MoneyCost = Cost;
			UIManager.SetLabel(DoubleLabel, MoneyCost.ToString());
			// With double on either button may be the one shown (the plain one when no selected
			// item has a cost), so both get the same rule: a current item below max level and at
			// least one selected feed item.
			DoubleStrengthenBtn.isEnabled = StrengthenBtn.isEnabled = CurItem != null && ShenShouData.CanStrengthenItem(CurItem) && DecomposeList.Count > 0;
		}
		else
			StrengthenBtn.isEnabled = CurItem != null && ShenShouData.CanStrengthenItem(CurItem) && DecomposeList.Count > 0;
	}

	void UpdateRedPoint()
	{
		int iCanExp = ShenShouData.GetAllItemDecomposeExp();
		// Each left entry gets a red point based on the total exp all bag items can give; child i
		// pairs with EquipItemList[i], and children past the list are left unchanged.
		for (int i = 0; i < EquipList.transform.childCount; ++i)
		{
			if (i >= EquipItemList.Count)
				break;
			GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem item = EquipItemList[i];
			Transform tran = EquipList.transform.GetChild(i).Find("RedPoint");
			if (tran != null)
				tran.gameObject.SetActive(ShenShouData.CanShowStrengthenRedPoint(item, iCanExp));
		}
	}
}
