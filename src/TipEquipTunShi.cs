/*
 * Builds a panel that lists backpack items eligible to be consumed, preselects some of them
 * through a quality filter, a JieLvl filter and a star toggle, shows the experience they yield and
 * sends their GUIDs to the server. Awake binds the widgets, restores the filters from
 * PlayerPreferenceData and builds one slot per backpack cell through InitItemList. It then runs
 * DoSelectBySort, which has to come after because it walks m_CacheItemList. The filter and star
 * handlers update m_QualitySort, m_JieSort and m_bIsStarSelect and rerun DoSelectBySort, while
 * manual clicks go through SelectItem, and both paths refresh the total through SetExp.
 * TunShiBtnOnClick asks for confirmation when needed, and SendTunShi sends m_CacheSelectList and
 * closes the UI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;
using Shark;
using Games.Item;

public partial class TipEquipTunShi : ComponentBase
{
	/// <summary>
	/// Values line up with m_JieSort: -1 is cancel, 0 is any, and 1 through 15 are the JieLvl caps
	/// that DoSelectBySort applies.
	/// </summary>
	private enum EJieSelectType
	{
		Type_Cancel = -1,
		Type_Any,
		Type_1,
		Type_2,
		Type_3,
		Type_4,
		Type_5,
		Type_6,
		Type_7,
		Type_8,
		Type_9,
		Type_10,
		Type_11,
		Type_12,
		Type_13,
		Type_14,
		Type_15
	}

	/// <summary>
	/// Values 0 to 3 line up with m_QualitySort. Value 3 is the cancel state that DoSelectBySort
	/// and the handlers check for.
	/// </summary>
	private enum EQualitySelectType
	{
		Type_Red,
		Type_Orange,
		Type_Purple,
		Type_Cancel
	}

	private GameObject m_QualityPanel;

	private GameObject m_QualityBtn;

	private GameObject m_RedBtn;

	private GameObject m_OrangeBtn;

	private GameObject m_PurpleBtn;

	private GameObject m_QualityCancleBtn;

	private GameObject m_QualityArrow;

	private GameObject m_JiePanel;

	private GameObject m_JieBtn;

	private GameObject m_TwoAndDownJieBtn;

	private GameObject m_OneJieBtn;

	private GameObject m_AnyBtn;

	private GameObject m_JieCancelBtn;

	private GameObject m_JieArrow;

	private GameObject m_StarSelect;

	/// <summary>
	/// True while the star toggle is on. DoSelectBySort then accepts a StartCount of up to 1
	/// instead of only 0.
	/// </summary>
	private bool m_bIsStarSelect;

	/// <summary>
	/// 0, 1 or 2 choose a quality cap in DoSelectBySort. 3 means cancelled, and DoSelectBySort then
	/// also forces m_JieSort to -1.
	/// </summary>
	private int m_QualitySort;

	/// <summary>
	/// -1 means cancelled, 0 accepts any JieLvl, 1 means exactly 1, and 2 to 15 accept JieLvl up to
	/// that value.
	/// </summary>
	private int m_JieSort;

	private UIScrollView m_ItemScrollView;

	private UIGrid m_ItemGrid;

	private GameObject m_ItemObj;

	/// <summary>
	/// Holds controls for occupied slots only, in GetTunShiList order. Empty trailing slots are not
	/// stored.
	/// </summary>
	private List<UIItemCtrl> m_CacheItemList;

	/// <summary>
	/// The current selection. SetExp totals it and SendTunShi sends its GUIDs, so it must stay in
	/// step with each control's IsSelect.
	/// </summary>
	private List<CItem> m_CacheSelectList;

	private UILabel m_Explabel;

	private GameObject m_Vip;

	private AttributeList m_attrlist;

	public override void Awake()
	{
		m_bIsStarSelect = false;
		m_QualitySort = 0;
		m_JieSort = 0;
		// InitBing must run before the lines below, which use m_StarSelect and m_Vip, because it
		// is what binds them.
		InitBing();
		m_CacheItemList = new List<UIItemCtrl>();
		m_CacheSelectList = new List<CItem>();
		m_bIsStarSelect = false;
		m_StarSelect.SetActive(false);
		// If the stored GUID differs from the main player's, the defaults are written back:
		// quality sort 2 (quality 3 only), any JieLvl and star off. Otherwise the saved choices
		// are reused.
		if (PlayerPreferenceData.LastGuid != Singleton<ObjManager>.Instance.MainPlayer.GUID)
		{
			m_QualitySort = 2;
			m_JieSort = 0;
			m_bIsStarSelect = false;
			PlayerPreferenceData.EquipTunShiQuality = 2;
			PlayerPreferenceData.EquipTunShiJie = 0;
			PlayerPreferenceData.EquipTunShiStar = m_bIsStarSelect;
			PlayerPreferenceData.LastGuid = PlayerPreferenceData.CurGuid;
			SetSelectBtnName(m_QualitySort, m_JieSort);
		}
		else
		{
			m_QualitySort = PlayerPreferenceData.EquipTunShiQuality;
			m_JieSort = PlayerPreferenceData.EquipTunShiJie;
			m_bIsStarSelect = PlayerPreferenceData.EquipTunShiStar;
			SetSelectBtnName(m_QualitySort, m_JieSort);
		}
		if (m_bIsStarSelect)
		{
			m_StarSelect.SetActive(true);
		}
		else
		{
			m_StarSelect.SetActive(false);
		}
		// Uses the same VIP threshold as SetExp, where level 4 or higher adds half again to the
		// total.
		if (GameManager.gameManager.PlayerDataPool.VipLvl >= 4)
		{
			m_Vip.SetActive(true);
		}
		else
		{
			m_Vip.SetActive(false);
		}
		// Order matters here, because DoSelectBySort reads m_CacheItemList, which InitItemList
		// fills.
		InitItemList();
		DoSelectBySort();
	}

	private void OnDisable()
	{
		// Leaves both lists empty but still allocated. Dispose calls this before setting them to
		// null.
		m_CacheItemList.Clear();
		m_CacheSelectList.Clear();
	}

	public override void Dispose()
	{
		// These counts mirror InitBing: buttons 0 to 11 and the 17 children of m_lstGameObj[20].
		// Changing either side means changing both.
		for (int i = 0; i < 12; i++)
		{
			ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(m_attrlist.m_lstUIButton[i]);
		}
		for (int j = 0; j < 17; j++)
		{
			ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(m_attrlist.m_lstGameObj[20].transform.GetChild(j).GetComponent<UIButton>());
		}
		OnDisable();
		m_QualityPanel = null;
		m_QualityBtn = null;
		m_RedBtn = null;
		m_OrangeBtn = null;
		m_PurpleBtn = null;
		m_QualityCancleBtn = null;
		m_QualityArrow = null;
		m_JiePanel = null;
		m_JieBtn = null;
		m_TwoAndDownJieBtn = null;
		m_OneJieBtn = null;
		m_AnyBtn = null;
		m_JieCancelBtn = null;
		m_JieArrow = null;
		m_StarSelect = null;
		m_ItemScrollView = null;
		m_ItemGrid = null;
		m_ItemObj = null;
		m_CacheItemList = null;
		m_CacheSelectList = null;
		m_Explabel = null;
		m_Vip = null;
		m_attrlist = null;
	}

	private void InitBing()
	{
		// Widgets are taken by fixed index from the AttributeList on the root, so these indices
		// must match the order of the prefab's lists.
		m_attrlist = rootTransform.GetComponent<AttributeList>();
		m_QualityPanel = m_attrlist.m_lstGameObj[0];
		m_QualityBtn = m_attrlist.m_lstGameObj[1];
		m_RedBtn = m_attrlist.m_lstGameObj[2];
		m_OrangeBtn = m_attrlist.m_lstGameObj[3];
		m_PurpleBtn = m_attrlist.m_lstGameObj[4];
		m_QualityCancleBtn = m_attrlist.m_lstGameObj[5];
		m_QualityArrow = m_attrlist.m_lstGameObj[6];
		m_JiePanel = m_attrlist.m_lstGameObj[7];
		m_JieBtn = m_attrlist.m_lstGameObj[8];
		m_TwoAndDownJieBtn = m_attrlist.m_lstGameObj[9];
		m_OneJieBtn = m_attrlist.m_lstGameObj[10];
		m_AnyBtn = m_attrlist.m_lstGameObj[11];
		m_JieCancelBtn = m_attrlist.m_lstGameObj[12];
		m_JieArrow = m_attrlist.m_lstGameObj[13];
		m_StarSelect = m_attrlist.m_lstGameObj[14];
		m_ItemScrollView = m_attrlist.m_lstGameObj[15].GetComponent<UIScrollView>();
		m_ItemGrid = m_attrlist.m_lstGameObj[16].GetComponent<UIGrid>();
		m_ItemObj = m_attrlist.m_lstGameObj[17];
		m_Explabel = m_attrlist.m_lstGameObj[18].GetComponent<UILabel>();
		m_Vip = m_attrlist.m_lstGameObj[19];
		// Buttons 1 and 4 to 7 share QualitySelectBtnOnClick, and button 2 uses
		// JieSelectBtnOnClick. Each handler tells its sources apart by comparing the clicked
		// object.
		UIEventListener.Get(m_attrlist.m_lstUIButton[1].gameObject).onClick = new UIEventListener.VoidDelegate(QualitySelectBtnOnClick);
		UIEventListener.Get(m_attrlist.m_lstUIButton[2].gameObject).onClick = new UIEventListener.VoidDelegate(JieSelectBtnOnClick);
		UIEventListener.Get(m_attrlist.m_lstUIButton[4].gameObject).onClick = new UIEventListener.VoidDelegate(QualitySelectBtnOnClick);
		UIEventListener.Get(m_attrlist.m_lstUIButton[5].gameObject).onClick = new UIEventListener.VoidDelegate(QualitySelectBtnOnClick);
		UIEventListener.Get(m_attrlist.m_lstUIButton[6].gameObject).onClick = new UIEventListener.VoidDelegate(QualitySelectBtnOnClick);
		UIEventListener.Get(m_attrlist.m_lstUIButton[7].gameObject).onClick = new UIEventListener.VoidDelegate(QualitySelectBtnOnClick);
		// JieSelectBtnOnClick parses each child's name as the JieLvl choice. It handles the names
		// -1 through 15, seventeen values, which matches this loop count.
		for (int i = 0; i < 17; i++)
		{
			UIEventListener.Get(m_attrlist.m_lstGameObj[20].transform.GetChild(i).gameObject).onClick = new UIEventListener.VoidDelegate(JieSelectBtnOnClick);
		}
		// Buttons 8, 10 and 11 do nothing but close the open dropdown.
		m_attrlist.m_lstUIButton[0].onClick.Add(new EventDelegate(CloseUIBtnOnClick));
		m_attrlist.m_lstUIButton[3].onClick.Add(new EventDelegate(StarBtnOnClick));
		m_attrlist.m_lstUIButton[8].onClick.Add(new EventDelegate(CloseSelectPanel));
		m_attrlist.m_lstUIButton[9].onClick.Add(new EventDelegate(TunShiBtnOnClick));
		m_attrlist.m_lstUIButton[10].onClick.Add(new EventDelegate(CloseSelectPanel));
		m_attrlist.m_lstUIButton[11].onClick.Add(new EventDelegate(CloseSelectPanel));
	}

	private void InitItemList()
	{
		List<CItem> tunShiList = GetTunShiList();
		// Old slots are destroyed before rebuilding. A slot is made for every backpack cell so the
		// grid keeps the container's size. Only the first count cells get an item, a control in
		// m_CacheItemList and a click handler, and list entries at or past containerSize get no
		// slot.
		NGUITools.DestroyChildren(m_ItemGrid.transform);
		int count = tunShiList.Count;
		int containerSize = GameManager.gameManager.PlayerDataPool.BackPack.ContainerSize;
		for (int i = 0; i < containerSize; i++)
		{
			GameObject gameObject = NGUITools.AddChild(m_ItemGrid.gameObject, m_ItemObj, true);
			if (i >= count)
			{
				continue;
			}
			UIItemCtrl uIItemCtrl = this.CheckAndAddComp<UIItemCtrl>(gameObject, true, null);
			uIItemCtrl.ChangeItem(tunShiList[i]);
			m_CacheItemList.Add(uIItemCtrl);
			// The prefab's own UIButton handlers are cleared so that a click reaches only
			// SelectItem.
			gameObject.GetComponent<UIButton>().onClick.Clear();
			UIEventListener.Get(gameObject).onClick = new UIEventListener.VoidDelegate(SelectItem);
		}
		// Layout runs after all children exist, so it uses the final slot count.
		m_ItemGrid.Reposition();
		m_ItemScrollView.ResetPosition();
	}

	/// <summary>
	/// Toggles one slot. A selected item is found in m_CacheSelectList by ItemGuid and removed,
	/// while an unselected one is marked and appended. SetExp then recomputes the total.
	/// </summary>
	private void SelectItem(GameObject go)
	{
		UIItemCtrl uIItemCtrl = this.CheckAndAddComp<UIItemCtrl>(go, true, null);
		CItem item = uIItemCtrl.Item;
		if (uIItemCtrl.IsSelect)
		{
			for (int i = 0; i < m_CacheSelectList.Count; i++)
			{
				if (item.ItemGuid == m_CacheSelectList[i].ItemGuid)
				{
					m_CacheSelectList.RemoveAt(i);
					uIItemCtrl.SetSelect(false);
					break;
				}
			}
		}
		else
		{
			uIItemCtrl.SetSelect(true);
			m_CacheSelectList.Add(item);
		}
		SetExp();
	}

	public void QualitySelectBtnOnClick(GameObject vObj)
	{
		// Opening the panel sets the arrow to 0 degrees, and CloseSelectPanel turns it back to
		// 180.
		if (vObj == m_QualityBtn)
		{
			m_QualityPanel.SetActive(true);
			m_QualityArrow.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		}
		else if (vObj == m_RedBtn)
		{
			// Picking a quality while the JieLvl filter is cancelled resets JieLvl to 0 (any).
			// Otherwise DoSelectBySort would read the -1 as cancelling both filters. The same step
			// repeats in the branches below.
			m_QualitySort = 0;
			PlayerPreferenceData.EquipTunShiQuality = 0;
			if (m_JieSort == -1)
			{
				m_JieSort = 0;
			}
			DoSelectBySort();
			CloseSelectPanel();
		}
		else if (vObj == m_OrangeBtn)
		{
			m_QualitySort = 1;
			PlayerPreferenceData.EquipTunShiQuality = 1;
			if (m_JieSort == -1)
			{
				m_JieSort = 0;
			}
			DoSelectBySort();
			CloseSelectPanel();
		}
		else if (vObj == m_PurpleBtn)
		{
			m_QualitySort = 2;
			PlayerPreferenceData.EquipTunShiQuality = 2;
			if (m_JieSort == -1)
			{
				m_JieSort = 0;
			}
			DoSelectBySort();
			CloseSelectPanel();
		}
		else if (vObj == m_QualityCancleBtn)
		{
			// Cancel changes only the field, not PlayerPreferenceData. DoSelectBySort then sets
			// m_JieSort to -1 as well and clears every selection.
			m_QualitySort = 3;
			DoSelectBySort();
			CloseSelectPanel();
		}
	}

	public void JieSelectBtnOnClick(GameObject vObj)
	{
		// TryParse sets result to 0 when the name is not numeric, so an unmatched non-numeric
		// object falls into the any-JieLvl branch. m_JieBtn is tested before the numeric branches
		// so that its own name never selects a filter.
		int result = -1;
		int.TryParse(vObj.name, out result);
		if (vObj == m_JieBtn)
		{
			m_JiePanel.SetActive(true);
			m_JieArrow.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		}
		else if (result == 0)
		{
			m_JieSort = 0;
			PlayerPreferenceData.EquipTunShiJie = 0;
			// Picking a JieLvl while quality is cancelled restores quality sort 2. The same step
			// repeats in each numeric branch below.
			if (m_QualitySort == 3)
			{
				m_QualitySort = 2;
			}
			DoSelectBySort();
			CloseSelectPanel();
		}
		else if (result == 1)
		{
			m_JieSort = 1;
			PlayerPreferenceData.EquipTunShiJie = 1;
			if (m_QualitySort == 3)
			{
				m_QualitySort = 2;
			}
			DoSelectBySort();
			CloseSelectPanel();
		}
		else if (result == 2)
		{
			m_JieSort = 2;
			PlayerPreferenceData.EquipTunShiJie = 2;
			if (m_QualitySort == 3)
			{
				m_QualitySort = 2;
			}
			DoSelectBySort();
			CloseSelectPanel();
		}
		else if (result == 3)
		{
			m_JieSort = 3;
			PlayerPreferenceData.EquipTunShiJie = 3;
			if (m_QualitySort == 3)
			{
				m_QualitySort = 2;
			}
			DoSelectBySort();
			CloseSelectPanel();
		}
		else if (result == 4)
		{
			m_JieSort = 4;
			PlayerPreferenceData.EquipTunShiJie = 4;
			if (m_QualitySort == 3)
			{
				m_QualitySort = 2;
			}
			DoSelectBySort();
			CloseSelectPanel();
		}
		else if (result == 5)
		{
			m_JieSort = 5;
			PlayerPreferenceData.EquipTunShiJie = 5;
			if (m_QualitySort == 3)
			{
				m_QualitySort = 2;
			}
			DoSelectBySort();
			CloseSelectPanel();
		}
		else if (result == 6)
		{
			m_JieSort = 6;
			PlayerPreferenceData.EquipTunShiJie = 6;
			if (m_QualitySort == 3)
			{
				m_QualitySort = 2;
			}
			DoSelectBySort();
			CloseSelectPanel();
		}
		else if (result == 7)
		{
			m_JieSort = 7;
			PlayerPreferenceData.EquipTunShiJie = 7;
			if (m_QualitySort == 3)
			{
				m_QualitySort = 2;
			}
			DoSelectBySort();
			CloseSelectPanel();
		}
		else if (result == 8)
		{
			m_JieSort = 8;
			PlayerPreferenceData.EquipTunShiJie = 8;
			if (m_QualitySort == 3)
			{
				m_QualitySort = 2;
			}
			DoSelectBySort();
			CloseSelectPanel();
		}
		else if (result == 9)
		{
			m_JieSort = 9;
			PlayerPreferenceData.EquipTunShiJie = 9;
			if (m_QualitySort == 3)
			{
				m_QualitySort = 2;
			}
			DoSelectBySort();
			CloseSelectPanel();
		}
		else if (result == 10)
		{
			m_JieSort = 10;
			PlayerPreferenceData.EquipTunShiJie = 10;
			if (m_QualitySort == 3)
			{
				m_QualitySort = 2;
			}
			DoSelectBySort();
			CloseSelectPanel();
		}
		else if (result == 11)
		{
			m_JieSort = 11;
			PlayerPreferenceData.EquipTunShiJie = 11;
			if (m_QualitySort == 3)
			{
				m_QualitySort = 2;
			}
			DoSelectBySort();
			CloseSelectPanel();
		}
		else if (result == 12)
		{
			m_JieSort = 12;
			PlayerPreferenceData.EquipTunShiJie = 12;
			if (m_QualitySort == 3)
			{
				m_QualitySort = 2;
			}
			DoSelectBySort();
			CloseSelectPanel();
		}
		else if (result == 13)
		{
			m_JieSort = 13;
			PlayerPreferenceData.EquipTunShiJie = 13;
			if (m_QualitySort == 3)
			{
				m_QualitySort = 2;
			}
			DoSelectBySort();
			CloseSelectPanel();
		}
		else if (result == 14)
		{
			m_JieSort = 14;
			PlayerPreferenceData.EquipTunShiJie = 14;
			if (m_QualitySort == 3)
			{
				m_QualitySort = 2;
			}
			DoSelectBySort();
			CloseSelectPanel();
		}
		else if (result == 15)
		{
			m_JieSort = 15;
			PlayerPreferenceData.EquipTunShiJie = 15;
			if (m_QualitySort == 3)
			{
				m_QualitySort = 2;
			}
			DoSelectBySort();
			CloseSelectPanel();
		}
		else if (result == -1)
		{
			// Cancel is not written to PlayerPreferenceData. DoSelectBySort also sets
			// m_QualitySort to 3.
			m_JieSort = -1;
			DoSelectBySort();
			CloseSelectPanel();
		}
	}

	/// <summary>
	/// Builds the candidate list. Items with ClassID 12 come first, sorted by quality. Equipment
	/// follows if its quality is at least 3, MenPaiRequire is not -1 and RMBAttribute is -1, sorted
	/// by TunShiEquipCompare.
	/// </summary>
	private List<CItem> GetTunShiList()
	{
		List<CItem> backPackList = GameManager.gameManager.PlayerDataPool.BackPack.GetList();
		List<CItem> expItemList = new List<CItem>();
		List<CItem> equipList = new List<CItem>();
		for (int i = 0; i < backPackList.Count; i++)
		{
			CItem cItem = backPackList[i];
			if (cItem.GetCommonItemTab.ClassID == 12)
			{
				expItemList.Add(cItem);
			}
			if (cItem.IsEquipMent() && cItem.GetQuality() >= 3 && cItem.GetCommonItemTab.MenPaiRequire != -1 && cItem.GetEquipAttrTab.RMBAttribute == -1)
			{
				equipList.Add(cItem);
			}
		}
		TunShiItemCompare itemComparer = new TunShiItemCompare();
		expItemList.Sort(itemComparer);
		TunShiEquipCompare equipComparer = new TunShiEquipCompare();
		equipList.Sort(equipComparer);
		List<CItem> tunShiList = new List<CItem>();
		tunShiList.AddRange(expItemList);
		tunShiList.AddRange(equipList);
		return tunShiList;
	}

	/// <summary>
	/// Returns true only when the item has an equip table, belongs to the player's job group and
	/// outscores some equipped piece of the same Component. DoSelectBySort leaves such items out of
	/// auto-selection.
	/// </summary>
	private bool IsBetterThanEquiped(CItem vItem)
	{
		bool result = false;
		Tab_EquipAttr getEquipAttrTab = vItem.GetEquipAttrTab;
		if (getEquipAttrTab == null)
		{
			return false;
		}
		// Job ids are compared by their tens. ChangeJobId 23 and MenPaiRequire 21 both give 2 and
		// pass, while 23 against 31 gives 2 against 3 and returns false.
		if (GameManager.gameManager.PlayerDataPool.ChangeJobId / 10 != vItem.GetCommonItemTab.MenPaiRequire / 10)
		{
			return false;
		}
		List<CItem> equipedList = GameManager.gameManager.PlayerDataPool.EquipPack.GetList();
		for (int i = 0; i < equipedList.Count; i++)
		{
			Tab_EquipAttr equipAttrTab = equipedList[i].GetEquipAttrTab;
			// A single weaker equipped piece in the same Component is enough. Equipped pieces
			// without an equip table are skipped.
			if (equipAttrTab != null && equipAttrTab.Component == getEquipAttrTab.Component && equipedList[i].GetCombatValue() < vItem.GetCombatValue())
			{
				result = true;
				break;
			}
		}
		return result;
	}

	private void DoSelectBySort()
	{
		// Every call starts from scratch: the selection list is emptied and all slots are
		// unmarked, so the filters never add to an earlier manual selection.
		m_CacheSelectList.Clear();
		if (m_CacheItemList != null && m_CacheItemList.Count > 0)
		{
			for (int i = 0; i < m_CacheItemList.Count; i++)
			{
				m_CacheItemList[i].SetSelect(false);
			}
		}
		// Cancelling either filter puts both in the cancel state and leaves nothing selected.
		if (m_QualitySort == 3 || m_JieSort == -1)
		{
			m_QualitySort = 3;
			m_JieSort = -1;
			SetSelectBtnName(m_QualitySort, m_JieSort);
			return;
		}
		SetSelectBtnName(m_QualitySort, m_JieSort);
		if (m_CacheItemList != null && m_CacheItemList.Count > 0)
		{
			for (int j = 0; j < m_CacheItemList.Count; j++)
			{
				CItem item = m_CacheItemList[j].Item;
				// While the filters are active, ClassID 12 items are always selected, whatever the
				// quality, JieLvl or star settings.
				if (item.GetCommonItemTab.ClassID == 12)
				{
					m_CacheItemList[j].SetSelect(true);
					m_CacheSelectList.Add(item);
				}
				if (!item.IsEquipMent())
				{
					continue;
				}
				bool qualityMatches = false;
				bool jieMatches = false;
				bool starMatches = false;
				bool notBetterThanEquiped = false;
				// Caps are inclusive: sort 0 accepts quality up to 5, sort 1 up to 4, and sort 2
				// only 3. Since GetTunShiList admits equipment from quality 3 upward, sort 2 picks
				// only the lowest listed quality.
				switch (m_QualitySort)
				{
				case 0:
					qualityMatches = item.GetQuality() <= 5;
					break;
				case 1:
					qualityMatches = item.GetQuality() <= 4;
					break;
				case 2:
					qualityMatches = item.GetQuality() == 3;
					break;
				}
				// For example, m_JieSort 4 accepts any JieLvl up to 4, m_JieSort 1 accepts only
				// JieLvl 1, and 0 accepts every JieLvl.
				switch (m_JieSort)
				{
				case 15:
					jieMatches = item.GetEquipAttrTab.JieLvl <= 15;
					break;
				case 14:
					jieMatches = item.GetEquipAttrTab.JieLvl <= 14;
					break;
				case 13:
					jieMatches = item.GetEquipAttrTab.JieLvl <= 13;
					break;
				case 12:
					jieMatches = item.GetEquipAttrTab.JieLvl <= 12;
					break;
				case 11:
					jieMatches = item.GetEquipAttrTab.JieLvl <= 11;
					break;
				case 10:
					jieMatches = item.GetEquipAttrTab.JieLvl <= 10;
					break;
				case 9:
					jieMatches = item.GetEquipAttrTab.JieLvl <= 9;
					break;
				case 8:
					jieMatches = item.GetEquipAttrTab.JieLvl <= 8;
					break;
				case 7:
					jieMatches = item.GetEquipAttrTab.JieLvl <= 7;
					break;
				case 6:
					jieMatches = item.GetEquipAttrTab.JieLvl <= 6;
					break;
				case 5:
					jieMatches = item.GetEquipAttrTab.JieLvl <= 5;
					break;
				case 4:
					jieMatches = item.GetEquipAttrTab.JieLvl <= 4;
					break;
				case 3:
					jieMatches = item.GetEquipAttrTab.JieLvl <= 3;
					break;
				case 2:
					jieMatches = item.GetEquipAttrTab.JieLvl <= 2;
					break;
				case 1:
					jieMatches = item.GetEquipAttrTab.JieLvl == 1;
					break;
				case 0:
					jieMatches = true;
					break;
				}
				// With the star toggle off, only StartCount 0 passes. With it on, 1 passes as
				// well.
				if (m_bIsStarSelect)
				{
					starMatches = item.StartCount <= 1;
				}
				else
				{
					starMatches = item.StartCount == 0;
				}
				// All four tests must pass. An item that beats an equipped piece is never
				// auto-selected, though it can still be clicked by hand.
				notBetterThanEquiped = !IsBetterThanEquiped(item);
				if (qualityMatches && jieMatches && starMatches && notBetterThanEquiped)
				{
					m_CacheItemList[j].SetSelect(true);
					m_CacheSelectList.Add(item);
				}
			}
		}
		SetExp();
	}

	/// <summary>
	/// Sums UseParam times ItemCount over the selection. At VIP 4 or higher, half the sum is added
	/// using integer division, so 301 becomes 301 + 150 = 451.
	/// </summary>
	private void SetExp()
	{
		if (m_CacheSelectList.Count > 0)
		{
			long totalExp = 0L;
			for (int i = 0; i < m_CacheSelectList.Count; i++)
			{
				totalExp += m_CacheSelectList[i].GetCommonItemTab.UseParam * m_CacheSelectList[i].ItemCount;
			}
			if (GameManager.gameManager.PlayerDataPool.VipLvl >= 4)
			{
				totalExp += totalExp / 2;
			}
			m_Explabel.text = totalExp.ToString();
		}
		else
		{
			m_Explabel.text = "0";
		}
	}

	/// <summary>
	/// Each button's label is its child named Label. A sort value outside the cases leaves that
	/// label's text unchanged, and JieLvl -1 reuses the quality cancel string.
	/// </summary>
	private void SetSelectBtnName(int nQualitySort, int nJieSort)
	{
		UILabel qualityLabel = m_QualityBtn.transform.Find("Label").GetComponent<UILabel>();
		UILabel jieLabel = m_JieBtn.transform.Find("Label").GetComponent<UILabel>();
		switch (nQualitySort)
		{
		case 0:
			qualityLabel.text = StrDictionary.GetSimpleString(1662383);
			break;
		case 1:
			qualityLabel.text = StrDictionary.GetSimpleString(1662384);
			break;
		case 2:
			qualityLabel.text = StrDictionary.GetSimpleString(1662385);
			break;
		case 3:
			qualityLabel.text = StrDictionary.GetSimpleString(1662386);
			break;
		}
		switch (nJieSort)
		{
		case 15:
			jieLabel.text = StrDictionary.GetSimpleString(1662387);
			break;
		case 14:
			jieLabel.text = StrDictionary.GetSimpleString(1662388);
			break;
		case 13:
			jieLabel.text = StrDictionary.GetSimpleString(1662389);
			break;
		case 12:
			jieLabel.text = StrDictionary.GetSimpleString(1662390);
			break;
		case 11:
			jieLabel.text = StrDictionary.GetSimpleString(1662391);
			break;
		case 10:
			jieLabel.text = StrDictionary.GetSimpleString(1662392);
			break;
		case 9:
			jieLabel.text = StrDictionary.GetSimpleString(1662393);
			break;
		case 8:
			jieLabel.text = StrDictionary.GetSimpleString(1662394);
			break;
		case 7:
			jieLabel.text = StrDictionary.GetSimpleString(1662395);
			break;
		case 6:
			jieLabel.text = StrDictionary.GetSimpleString(1662396);
			break;
		case 5:
			jieLabel.text = StrDictionary.GetSimpleString(1662397);
			break;
		case 4:
			jieLabel.text = StrDictionary.GetSimpleString(1662398);
			break;
		case 3:
			jieLabel.text = StrDictionary.GetSimpleString(1662399);
			break;
		case 2:
			jieLabel.text = StrDictionary.GetSimpleString(1662400);
			break;
		case 1:
			jieLabel.text = StrDictionary.GetSimpleString(1662091);
			break;
		case 0:
			jieLabel.text = StrDictionary.GetSimpleString(1662090);
			break;
		case -1:
			jieLabel.text = StrDictionary.GetSimpleString(1662386);
			break;
		}
	}

	/// <summary>
	/// Toggles the star flag, its checkmark and the saved preference together, then reruns
	/// DoSelectBySort, which discards manual picks.
	/// </summary>
	public void StarBtnOnClick()
	{
		if (m_bIsStarSelect)
		{
			m_StarSelect.SetActive(false);
			m_bIsStarSelect = false;
			PlayerPreferenceData.EquipTunShiStar = false;
		}
		else
		{
			m_StarSelect.SetActive(true);
			m_bIsStarSelect = true;
			PlayerPreferenceData.EquipTunShiStar = true;
		}
		DoSelectBySort();
	}

	public void CloseSelectPanel()
	{
		// Each panel is closed only if it is open, so a call when neither is open changes nothing.
		if (m_QualityPanel.activeSelf)
		{
			m_QualityPanel.SetActive(false);
			m_QualityArrow.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
		}
		if (m_JiePanel.activeSelf)
		{
			m_JiePanel.SetActive(false);
			m_JieArrow.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
		}
	}

	public void CloseUIBtnOnClick()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
		UIManager.CloseUI(237, true, false, null, new object[0]);
	}

	/// <summary>
	/// An empty selection only shows a tip. Otherwise a confirm box appears if any selected
	/// equipment has StartCount 2 or more or RMBAttribute above 0. SendTunShi runs when OK is
	/// pressed, or directly when no confirmation is needed.
	/// </summary>
	public void TunShiBtnOnClick()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
		if (m_CacheSelectList.Count > 0)
		{
			bool needsWarning = false;
			for (int i = 0; i < m_CacheSelectList.Count; i++)
			{
				if (m_CacheSelectList[i].IsEquipMent() && (m_CacheSelectList[i].StartCount >= 2 || m_CacheSelectList[i].GetEquipAttrTab.RMBAttribute > 0))
				{
					needsWarning = true;
					break;
				}
			}
			if (needsWarning)
			{
				string simpleString = StrDictionary.GetSimpleString(1662401);
				MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{11814}"), simpleString, new MessageBoxLogic.OnOKClick(SendTunShi), null, NGUIText.Alignment.Left, -1, -1, null, null, null);
			}
			else
			{
				SendTunShi();
			}
		}
		else
		{
			MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662402));
		}
	}

	private void SendTunShi()
	{
		// Sends one request holding every selected GUID in selection order, then closes the panel
		// through CloseUIBtnOnClick, which plays the click sound again.
		CG_EquipTunShi_Ask cG_EquipTunShi_Ask = new CG_EquipTunShi_Ask();
		List<long> guidList = new List<long>();
		for (int i = 0; i < m_CacheSelectList.Count; i++)
		{
			CItem cItem = m_CacheSelectList[i];
			guidList.Add(cItem.ItemGuid);
		}
		cG_EquipTunShi_Ask.ItemGuid.AddRange(guidList);
		NetworkSystem.Instance.SendMessage(cG_EquipTunShi_Ask);
		CloseUIBtnOnClick();
	}
}
