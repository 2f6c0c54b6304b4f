/*
 * Drives a panel for setting stones into equipment sockets. It builds a scrollable list of
 * equipped items, shows the two sockets of the chosen item, and shows costs, single-stone effects
 * and suit effects for the chosen socket. Awake binds widgets from an AttributeList by fixed
 * index, rebuilds the list, selects the first row and then subscribes to game events; Dispose
 * unsubscribes and clears manager data. The current equipment and socket live in
 * EquipSetStoneManager as CacheSelectEquip and CacheSelectHoleIndex, and most display methods read
 * them back instead of taking arguments, so those caches must be set before ShowHoleList and
 * UpdateStoneEffect run. Stone counts computed during refresh are kept in fields and later gate
 * the activate and level-up buttons.
 */
using System;
using System.Collections.Generic;
using Games.Item;
using Games.LogicObj;
using Shark;
using UnityEngine;

/// <summary>
/// UI component whose rootObj must carry an AttributeList; every widget reference below comes from
/// that list by position, not by name.
/// </summary>
public class EquipSetStoneUILogic : ComponentBase
{
	/// <summary>
	/// Orders items for which EquipSetStoneManager.CheckEquipSlotStone returns true ahead of those
	/// for which it returns false. Items in the same group compare equal, and List.Sort is not
	/// stable, so order inside a group need not follow pack order.
	/// </summary>
	public class EquipItemCompare : IComparer<CItem>
	{
		/// <summary>
		/// Worked cases: x true and y false gives -1, so x sorts first; x false and y true gives 1;
		/// both true or both false give 0.
		/// </summary>
		public int Compare(CItem x, CItem y)
		{
			if (EquipSetStoneManager.CheckEquipSlotStone(x.ItemGuid) && EquipSetStoneManager.CheckEquipSlotStone(y.ItemGuid))
			{
				return 0;
			}
			if (EquipSetStoneManager.CheckEquipSlotStone(x.ItemGuid))
			{
				return -1;
			}
			if (EquipSetStoneManager.CheckEquipSlotStone(y.ItemGuid))
			{
				return 1;
			}
			return 0;
		}
	}

	private UIScrollView m_EquipScrollView;

	private UIGrid m_EquipGrid;

	private GameObject m_EquipItemObj;

	private GameObject m_HoleList;

	/// <summary>
	/// Shows the currently selected equipment; its Item is what SelectEquipBtnOnClick passes to the
	/// tips popup.
	/// </summary>
	private UIItemCtrl m_SelectEquipCtrl;

	/// <summary>
	/// Shows the main cost stone for the selected socket, or is cleared with ChangeItem(null) when
	/// no cost row matches or the stone is at level 15 or above.
	/// </summary>
	private UIItemCtrl m_StoneItemCtrl;

	/// <summary>
	/// Container for the main current/needed count labels; its visibility is set again by the
	/// level-based button block in UpdateStoneInfo.
	/// </summary>
	private GameObject m_CountObj;

	private UILabel m_CurCount;

	private UILabel m_NeedCount;

	private GameObject m_ActiveBtn;

	private GameObject m_LevelUpBtn;

	private GameObject m_FullLevelBtn;

	/// <summary>
	/// Shows the second cost item, which appears only when the cost table asks for a positive
	/// amount of it.
	/// </summary>
	private UIItemCtrl m_SpecialStoneCtrl;

	private GameObject m_SpecialCountObj;

	private UILabel m_SpecialCurCount;

	private UILabel m_SpecialNeedCount;

	private GameObject m_SpecialLock;

	private GameObject m_CommonLock;

	private GameObject m_NoEffectPanel;

	private GameObject m_CurSuitPanel;

	private GameObject m_LonelyStonePanel;

	private GameObject m_LonelySuitPanel;

	private UILabel m_LonelyStoneCurEffect;

	private UILabel m_LonelyStoneNextEffect;

	private UILabel m_LonolySuitTitle;

	private UILabel m_LonolySuitStoneTitle;

	private GameObject m_LonelySuitEffectRoot;

	private UILabel m_TitleName;

	private StoneEffectItem m_StoneEffectItem;

	private UIScrollView m_CurScrollView;

	/// <summary>
	/// Indexed by socket index, 0 or 1, to parent the insert effect in UpdateholeByInsertStone; any
	/// other index is out of range for this two-element array.
	/// </summary>
	private GameObject[] m_EffectRoots;

	private GameObject m_LevelUpEffect;

	/// <summary>
	/// Special counts start at -1 so that -1 &gt;= -1 holds in the button checks before any refresh
	/// has stored real values.
	/// </summary>
	private int nSpecialCurCount = -1;

	private int nSpecialNeedCount = -1;

	/// <summary>
	/// Main counts default to 0. UpdateStoneInfo and UpdateItem write all four counts, and
	/// ActiveBtnOnClcik and LevelUpBtnOnClick compare them, so the buttons act on the values from
	/// the last refresh.
	/// </summary>
	private int nCurCount;

	private int nNeedCount;

	private bool m_IsDone;

	/// <summary>
	/// Binds every widget by its position in AttributeList.m_lstGameObj and m_lstUIButton, so the
	/// prefab's list order is a contract: reordering the prefab lists silently rebinds fields to
	/// the wrong objects. Entry 33 is one shared quality effect handed to three item controls, and
	/// button entry 0 is not wired here.
	/// </summary>
	public void InitInspector()
	{
		List<GameObject> lstGameObj = rootObj.GetComponent<AttributeList>().m_lstGameObj;
		m_EquipScrollView = lstGameObj[0].GetComponent<UIScrollView>();
		m_EquipGrid = lstGameObj[1].GetComponent<UIGrid>();
		m_EquipItemObj = lstGameObj[2];
		m_HoleList = lstGameObj[3];
		// Runs CheckAndAddComp<HoleItem> on the first two children of the socket list; GetChild
		// throws when the index is out of range, so the socket list needs at least two children.
		GameObject holeObj = m_HoleList.transform.GetChild(0).gameObject;
		CheckAndAddComp<HoleItem>(holeObj);
		holeObj = m_HoleList.transform.GetChild(1).gameObject;
		CheckAndAddComp<HoleItem>(holeObj);
		m_SelectEquipCtrl = CheckAndAddComp<UIItemCtrl>(lstGameObj[4]);
		// Find returns null when no child is named ItemTitle, and reading gameObject from it then
		// throws, so the equipment control prefab must keep that child.
		CheckAndAddComp<ItemTitle>(m_SelectEquipCtrl.rootTransform.Find("ItemTitle").gameObject);
		m_SelectEquipCtrl.SetQualityEffect(lstGameObj[33]);
		m_SelectEquipCtrl.SetItemTitle(m_SelectEquipCtrl.rootTransform.Find("ItemTitle").gameObject);
		m_StoneItemCtrl = CheckAndAddComp<UIItemCtrl>(lstGameObj[5]);
		m_StoneItemCtrl.SetQualityEffect(lstGameObj[33]);
		// The stone and special stone controls route their own button clicks to their own
		// BtnOnClick; their m_ShowGetPath flag is set later in UpdateStoneInfo whenever an item is
		// assigned.
		m_StoneItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_StoneItemCtrl.BtnOnClick));
		m_CountObj = lstGameObj[6];
		m_CurCount = lstGameObj[7].GetComponent<UILabel>();
		m_NeedCount = lstGameObj[8].GetComponent<UILabel>();
		m_ActiveBtn = lstGameObj[9];
		m_LevelUpBtn = lstGameObj[10];
		m_FullLevelBtn = lstGameObj[11];
		m_SpecialStoneCtrl = CheckAndAddComp<UIItemCtrl>(lstGameObj[12]);
		m_SpecialStoneCtrl.SetQualityEffect(lstGameObj[33]);
		m_SpecialStoneCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_SpecialStoneCtrl.BtnOnClick));
		m_SpecialCountObj = lstGameObj[13];
		m_SpecialCurCount = lstGameObj[14].GetComponent<UILabel>();
		m_SpecialNeedCount = lstGameObj[15].GetComponent<UILabel>();
		m_SpecialLock = lstGameObj[16];
		m_CommonLock = lstGameObj[17];
		m_NoEffectPanel = lstGameObj[18];
		m_CurSuitPanel = lstGameObj[19];
		m_LonelyStonePanel = lstGameObj[20];
		m_LonelySuitPanel = lstGameObj[21];
		m_LonelyStoneCurEffect = lstGameObj[22].GetComponent<UILabel>();
		m_LonelyStoneNextEffect = lstGameObj[23].GetComponent<UILabel>();
		m_LonolySuitTitle = lstGameObj[24].GetComponent<UILabel>();
		m_LonolySuitStoneTitle = lstGameObj[25].GetComponent<UILabel>();
		m_LonelySuitEffectRoot = lstGameObj[26];
		m_TitleName = lstGameObj[27].GetComponent<UILabel>();
		m_StoneEffectItem = CheckAndAddComp<StoneEffectItem>(lstGameObj[28]);
		m_CurScrollView = lstGameObj[29].GetComponent<UIScrollView>();
		m_EffectRoots = new GameObject[2] { lstGameObj[30], lstGameObj[32] };
		m_LevelUpEffect = lstGameObj[32];
		// Button slots 1 to 5 map to select-equipment tips, help, activate, level up and view-all,
		// in that order.
		List<UIButton> lstUIButton = rootObj.GetComponent<AttributeList>().m_lstUIButton;
		lstUIButton[1].onClick.Add(new EventDelegate(SelectEquipBtnOnClick));
		lstUIButton[2].onClick.Add(new EventDelegate(HelpBtnOnClick));
		lstUIButton[3].onClick.Add(new EventDelegate(ActiveBtnOnClcik));
		lstUIButton[4].onClick.Add(new EventDelegate(LevelUpBtnOnClick));
		lstUIButton[5].onClick.Add(new EventDelegate(LookAllBtnOnClick));
	}

	/// <summary>
	/// InitInspector must run first because every later step dereferences the bound fields. The
	/// list is built and the first row is selected before HandleOnEnable subscribes, so the initial
	/// selection is done directly rather than through events.
	/// </summary>
	public override void Awake()
	{
		InitInspector();
		UpdateByToggle();
		HandleOnEnable();
		Start();
	}

	private void Start()
	{
	}

	/// <summary>
	/// Subscribes ten handlers. HandleOnDisable removes the same ten with matching type arguments,
	/// and a handler added in one method but not the other stays registered after Dispose.
	/// </summary>
	private void HandleOnEnable()
	{
		CEventManager.Instance.RegisterEvent(EEventType.ON_CLOSE_EQUIP_SET_STONE_BG, SetEquipSetStoneAllFales);
		CEventManager.Instance.RegisterEvent(EEventType.ON_EQUIP_SET_STONE_ALL_FASLE, SetHoleSelectAllFasle);
		CEventManager.Instance.RegisterEvent<CItem>(EEventType.ON_SHOW_EQUIP_HOLE_LIST, ShowHoleList);
		CEventManager.Instance.RegisterEvent(EEventType.ON_EQUIP_INSERT_STONE, UpdateEquipByInsertStone);
		CEventManager.Instance.RegisterEvent<int>(EEventType.ON_HOLE_INSERT_STONE, UpdateholeByInsertStone);
		CEventManager.Instance.RegisterEvent<EquipSetStone, bool>(EEventType.ON_EQUIP_STONE_UPDATE, UpdateStoneEffect);
		CEventManager.Instance.RegisterEvent<long>(EEventType.ON_GOTO_OPEN_EQUIP_SET_STONE, UsedBtnOpt_QiLing);
		CEventManager.Instance.RegisterEvent(EEventType.ON_PACK_ITEM_CHANGE, UpdateItem);
		CEventManager.Instance.RegisterEvent<int>(EEventType.ON_GOTO_OPEN_EQUIP_SET_STONE_ITEM, UseBtnOpt_QiLingItem);
		CEventManager.Instance.RegisterEvent<long>(EEventType.ON_UPDATE_EQUIP_SLOT_STONE_LIST, UpadeEquipSlotStoneList);
	}

	private void HandleOnDisable()
	{
		CEventManager.Instance.UnRegisterEvent(EEventType.ON_CLOSE_EQUIP_SET_STONE_BG, SetEquipSetStoneAllFales);
		CEventManager.Instance.UnRegisterEvent(EEventType.ON_EQUIP_SET_STONE_ALL_FASLE, SetHoleSelectAllFasle);
		CEventManager.Instance.UnRegisterEvent<CItem>(EEventType.ON_SHOW_EQUIP_HOLE_LIST, ShowHoleList);
		CEventManager.Instance.UnRegisterEvent(EEventType.ON_EQUIP_INSERT_STONE, UpdateEquipByInsertStone);
		CEventManager.Instance.UnRegisterEvent<int>(EEventType.ON_HOLE_INSERT_STONE, UpdateholeByInsertStone);
		CEventManager.Instance.UnRegisterEvent<EquipSetStone, bool>(EEventType.ON_EQUIP_STONE_UPDATE, UpdateStoneEffect);
		CEventManager.Instance.UnRegisterEvent<long>(EEventType.ON_GOTO_OPEN_EQUIP_SET_STONE, UsedBtnOpt_QiLing);
		CEventManager.Instance.UnRegisterEvent(EEventType.ON_PACK_ITEM_CHANGE, UpdateItem);
		CEventManager.Instance.UnRegisterEvent<int>(EEventType.ON_GOTO_OPEN_EQUIP_SET_STONE_ITEM, UseBtnOpt_QiLingItem);
		CEventManager.Instance.UnRegisterEvent<long>(EEventType.ON_UPDATE_EQUIP_SLOT_STONE_LIST, UpadeEquipSlotStoneList);
	}

	/// <summary>
	/// Clears the shared stone manager's data; Dispose calls this only after the handlers are
	/// unregistered.
	/// </summary>
	private void OnDestroy()
	{
		GameManager.gameManager.EquipSetStoneManager.ClearData();
	}

	/// <summary>
	/// Selects the equipment whose guid matches, shows its sockets and then scrolls the list so
	/// that row is visible. If no row matches, the loop ends on the last row, which is then
	/// selected, and selectIndex stays 0.
	/// </summary>
	private void UsedBtnOpt_QiLing(long lGuid)
	{
		// An empty grid has no row to select, so nothing changes, including the manager caches.
		if (m_EquipGrid.transform.childCount == 0)
		{
			return;
		}
		GameObject equipObj = null;
		EquipSetStoneItem equipSetStoneItem = null;
		int selectIndex = 0;
		// Each visited row is deselected until the match; rows after the matching row are not
		// visited, so their selection flags are left as they were.
		for (int i = 0; i < m_EquipGrid.transform.childCount; i++)
		{
			equipObj = m_EquipGrid.transform.GetChild(i).gameObject;
			equipSetStoneItem = (EquipSetStoneItem)CheckAndAddComp(equipObj, typeof(EquipSetStoneItem));
			equipSetStoneItem.SetSelectFalse();
			if (equipSetStoneItem.EquipItem.ItemGuid == lGuid)
			{
				selectIndex = i;
				break;
			}
		}
		if (equipSetStoneItem == null)
		{
			return;
		}
		equipSetStoneItem.SetSelectTrue();
		// The suit stone list is looked up by equipment component slot, which is derived from the
		// guid through the equip pack.
		int equipComponetByGuId = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(lGuid);
		List<EquipSetStone> equipSuitStone = GameManager.gameManager.PlayerDataPool.GetEquipSuitStone(equipComponetByGuId);
		GameManager.gameManager.EquipSetStoneManager.CacheSelectEquip = equipSetStoneItem.EquipItem;
		// Picks the socket whose effects are shown, in the same order ShowHoleList uses: socket 0
		// if it has a red point, else socket 1 if it has one, else socket 0. A stone Id above 0
		// calls UpdateStoneEffect with false, which shows current and next values; otherwise it
		// passes true, which shows a level-1 preview. The socket 1 branch reads index 1, so it
		// needs two entries.
		if (equipSuitStone != null && equipSuitStone.Count > 0)
		{
			ShowHoleList(equipSetStoneItem.EquipItem);
			HoleItem holeItem = CheckAndAddComp<HoleItem>(m_HoleList.transform.GetChild(0).gameObject);
			HoleItem holeItem2 = CheckAndAddComp<HoleItem>(m_HoleList.transform.GetChild(1).gameObject);
			if (holeItem.IsRedPoint)
			{
				if (equipSuitStone[0].Id > 0)
				{
					m_NoEffectPanel.SetActive(value: true);
					m_CurSuitPanel.SetActive(value: false);
					UpdateStoneEffect(equipSuitStone[0], false);
				}
				else
				{
					UpdateStoneEffect(equipSuitStone[0], true);
				}
			}
			else if (holeItem2.IsRedPoint)
			{
				if (equipSuitStone[1].Id > 0)
				{
					m_NoEffectPanel.SetActive(value: true);
					m_CurSuitPanel.SetActive(value: false);
					UpdateStoneEffect(equipSuitStone[1], false);
				}
				else
				{
					UpdateStoneEffect(equipSuitStone[1], true);
				}
			}
			else if (equipSuitStone[0].Id > 0)
			{
				m_NoEffectPanel.SetActive(value: true);
				m_CurSuitPanel.SetActive(value: false);
				UpdateStoneEffect(equipSuitStone[0], false);
			}
			else
			{
				UpdateStoneEffect(equipSuitStone[0], true);
			}
		}
		UIPanel panel = m_EquipScrollView.GetComponent<UIPanel>();
		int childCount = m_EquipGrid.transform.childCount;
		// Three scroll cases using row height h and panel height H. If the rows from selectIndex to the
		// end fit in H and rows 0..selectIndex also fit, the list is simply reset to the top. If only the
		// tail fits, it springs to the bottom: y = childCount*h - H + softness; e.g. 10 rows of
		// 100 in a 600 panel with softness 4 gives y = 404.
		if ((float)(childCount - selectIndex) * m_EquipGrid.cellHeight < panel.height)
		{
			if ((float)(selectIndex + 1) * m_EquipGrid.cellHeight < panel.height)
			{
				m_EquipGrid.Reposition();
				m_EquipScrollView.ResetPosition();
				return;
			}
			float y = (float)childCount * m_EquipGrid.cellHeight - panel.height + panel.clipSoftness.y;
			SpringPanel.Begin(m_EquipScrollView.gameObject, new Vector3(0f, y, 0f), 1000f);
		}
		else
		{
			// Otherwise the panel is moved so row selectIndex sits at the top. Position and clipOffset are
			// shifted by opposite amounts (selectIndex*h - 5 and 5 - selectIndex*h), which keeps NGUI clipping
			// aligned with the moved content.
			m_EquipScrollView.transform.localPosition = new Vector3(0f, (float)selectIndex * m_EquipGrid.cellHeight - 5f, 0f);
			panel.clipOffset = new Vector2(0f, 5f - (float)selectIndex * m_EquipGrid.cellHeight);
		}
	}

	/// <summary>
	/// Does the same job as UsedBtnOpt_QiLing, but it finds the row by the first component slot
	/// that the manager reports for a stone id instead of by guid. It also passes that slot
	/// straight to GetEquipSuitStone.
	/// </summary>
	private void UseBtnOpt_QiLingItem(int nStoneId)
	{
		int vComponent = 0;
		int firstComponentByStoneId = GameManager.gameManager.EquipSetStoneManager.GetFirstComponentByStoneId(nStoneId, out vComponent);
		// A result of -1 means the manager found no slot for this stone, and the panel is left
		// untouched.
		if (firstComponentByStoneId == -1)
		{
			return;
		}
		if (m_EquipGrid.transform.childCount == 0)
		{
			return;
		}
		GameObject equipObj = null;
		EquipSetStoneItem equipSetStoneItem = null;
		int selectIndex = 0;
		for (int i = 0; i < m_EquipGrid.transform.childCount; i++)
		{
			equipObj = m_EquipGrid.transform.GetChild(i).gameObject;
			equipSetStoneItem = (EquipSetStoneItem)CheckAndAddComp(equipObj, typeof(EquipSetStoneItem));
			equipSetStoneItem.SetSelectFalse();
			// Rows are matched on the equipment table's Component, so when two rows share a
			// component, the earlier row wins.
			if (equipSetStoneItem.EquipItem.GetEquipAttrTab.Component == firstComponentByStoneId)
			{
				selectIndex = i;
				break;
			}
		}
		if (equipSetStoneItem == null)
		{
			return;
		}
		equipSetStoneItem.SetSelectTrue();
		// The existing scroll note on UsedBtnOpt_QiLing applies unchanged to the identical scroll
		// block further down this method.
		List<EquipSetStone> equipSuitStone = GameManager.gameManager.PlayerDataPool.GetEquipSuitStone(firstComponentByStoneId);
		GameManager.gameManager.EquipSetStoneManager.CacheSelectEquip = equipSetStoneItem.EquipItem;
		if (equipSuitStone != null && equipSuitStone.Count > 0)
		{
			ShowHoleList(equipSetStoneItem.EquipItem);
			HoleItem holeItem = CheckAndAddComp<HoleItem>(m_HoleList.transform.GetChild(0).gameObject);
			HoleItem holeItem2 = CheckAndAddComp<HoleItem>(m_HoleList.transform.GetChild(1).gameObject);
			if (holeItem.IsRedPoint)
			{
				if (equipSuitStone[0].Id > 0)
				{
					m_NoEffectPanel.SetActive(value: true);
					m_CurSuitPanel.SetActive(value: false);
					UpdateStoneEffect(equipSuitStone[0], false);
				}
				else
				{
					UpdateStoneEffect(equipSuitStone[0], true);
				}
			}
			else if (holeItem2.IsRedPoint)
			{
				if (equipSuitStone[1].Id > 0)
				{
					m_NoEffectPanel.SetActive(value: true);
					m_CurSuitPanel.SetActive(value: false);
					UpdateStoneEffect(equipSuitStone[1], false);
				}
				else
				{
					UpdateStoneEffect(equipSuitStone[1], true);
				}
			}
			else if (equipSuitStone[0].Id > 0)
			{
				m_NoEffectPanel.SetActive(value: true);
				m_CurSuitPanel.SetActive(value: false);
				UpdateStoneEffect(equipSuitStone[0], false);
			}
			else
			{
				UpdateStoneEffect(equipSuitStone[0], true);
			}
		}
		UIPanel panel = m_EquipScrollView.GetComponent<UIPanel>();
		int childCount = m_EquipGrid.transform.childCount;
		if ((float)(childCount - selectIndex) * m_EquipGrid.cellHeight < panel.height)
		{
			if ((float)(selectIndex + 1) * m_EquipGrid.cellHeight < panel.height)
			{
				m_EquipGrid.Reposition();
				m_EquipScrollView.ResetPosition();
				return;
			}
			float y = (float)childCount * m_EquipGrid.cellHeight - panel.height + panel.clipSoftness.y;
			SpringPanel.Begin(m_EquipScrollView.gameObject, new Vector3(0f, y, 0f), 1000f);
		}
		else
		{
			m_EquipScrollView.transform.localPosition = new Vector3(0f, (float)selectIndex * m_EquipGrid.cellHeight - 5f, 0f);
			panel.clipOffset = new Vector2(0f, 5f - (float)selectIndex * m_EquipGrid.cellHeight);
		}
	}

	/// <summary>
	/// Selects the grid's first row, caches it as the current equipment and shows its sockets and
	/// effects. It does not deselect other rows or scroll, because it runs right after
	/// UpdateOnEquipList has rebuilt the rows and reset the scroll view.
	/// </summary>
	private void DoOneTroubleOperation()
	{
		if (m_EquipGrid.transform.childCount == 0)
		{
			return;
		}
		GameObject equipObj = m_EquipGrid.transform.GetChild(0).gameObject;
		EquipSetStoneItem equipSetStoneItem = CheckAndAddComp<EquipSetStoneItem>(equipObj);
		equipSetStoneItem.SetSelectTrue();
		// The socket choice below follows the same red-point priority as in UsedBtnOpt_QiLing, so
		// the effects panel shows the socket that ShowHoleList auto-clicks.
		int equipComponetByGuId = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(equipSetStoneItem.EquipItem.ItemGuid);
		List<EquipSetStone> equipSuitStone = GameManager.gameManager.PlayerDataPool.GetEquipSuitStone(equipComponetByGuId);
		GameManager.gameManager.EquipSetStoneManager.CacheSelectEquip = equipSetStoneItem.EquipItem;
		if (equipSuitStone != null && equipSuitStone.Count > 0)
		{
			ShowHoleList(equipSetStoneItem.EquipItem);
			HoleItem holeItem = CheckAndAddComp<HoleItem>(m_HoleList.transform.GetChild(0).gameObject);
			HoleItem holeItem2 = CheckAndAddComp<HoleItem>(m_HoleList.transform.GetChild(1).gameObject);
			if (holeItem.IsRedPoint)
			{
				if (equipSuitStone[0].Id > 0)
				{
					m_NoEffectPanel.SetActive(value: true);
					m_CurSuitPanel.SetActive(value: false);
					UpdateStoneEffect(equipSuitStone[0], false);
				}
				else
				{
					UpdateStoneEffect(equipSuitStone[0], true);
				}
			}
			else if (holeItem2.IsRedPoint)
			{
				if (equipSuitStone[1].Id > 0)
				{
					m_NoEffectPanel.SetActive(value: true);
					m_CurSuitPanel.SetActive(value: false);
					UpdateStoneEffect(equipSuitStone[1], false);
				}
				else
				{
					UpdateStoneEffect(equipSuitStone[1], true);
				}
			}
			else if (equipSuitStone[0].Id > 0)
			{
				m_NoEffectPanel.SetActive(value: true);
				m_CurSuitPanel.SetActive(value: false);
				UpdateStoneEffect(equipSuitStone[0], false);
			}
			else
			{
				UpdateStoneEffect(equipSuitStone[0], true);
			}
		}
	}

	/// <summary>
	/// After a stone is inserted, the row holding CacheSelectEquip is refreshed with that item, and
	/// every other row only recomputes its red point. CacheSelectEquip is read on each pass, so it
	/// must be set whenever the grid has rows.
	/// </summary>
	private void UpdateEquipByInsertStone()
	{
		CItem cacheSelectEquip = GameManager.gameManager.EquipSetStoneManager.CacheSelectEquip;
		for (int i = 0; i < m_EquipGrid.transform.childCount; i++)
		{
			EquipSetStoneItem equipSetStoneItem = (EquipSetStoneItem)CheckAndAddComp(m_EquipGrid.transform.GetChild(i).gameObject, typeof(EquipSetStoneItem));
			if (equipSetStoneItem.EquipItem.ItemGuid == cacheSelectEquip.ItemGuid)
			{
				equipSetStoneItem.UpdateByInsertStone(cacheSelectEquip);
			}
			else
			{
				equipSetStoneItem.UpdateRedPoint();
			}
		}
	}

	/// <summary>
	/// Deselects every equipment row; used when the background is closed.
	/// </summary>
	private void SetEquipSetStoneAllFales()
	{
		if (m_EquipGrid.transform.childCount != 0)
		{
			for (int i = 0; i < m_EquipGrid.transform.childCount; i++)
			{
				CheckAndAddComp<EquipSetStoneItem>(m_EquipGrid.transform.GetChild(i).gameObject).SetSelectFalse();
			}
		}
	}

	/// <summary>
	/// Full rebuild followed by auto-selecting the first row; the order matters because InitPanel
	/// reads the freshly built grid.
	/// </summary>
	public void UpdateByToggle()
	{
		UpdateOnEquipList();
		InitPanel();
	}

	public void InitPanel()
	{
		if (m_EquipGrid.transform.childCount != 0)
		{
			DoOneTroubleOperation();
		}
	}

	/// <summary>
	/// Destroys all rows and instantiates one per equipped item from the template m_EquipItemObj,
	/// in GetOnEquipList order. It then repositions the grid and resets the scroll view to the
	/// start.
	/// </summary>
	public void UpdateOnEquipList()
	{
		NGUITools.DestroyChildren(m_EquipGrid.transform);
		List<CItem> onEquipList = GetOnEquipList();
		if (onEquipList != null && onEquipList.Count != 0)
		{
			for (int i = 0; i < onEquipList.Count; i++)
			{
				GameObject equipObj = NGUITools.AddChild(m_EquipGrid.gameObject, m_EquipItemObj);
				CheckAndAddComp<EquipSetStoneItem>(equipObj).InitEquipSetStone(onEquipList[i]);
			}
		}
		m_EquipGrid.Reposition();
		m_EquipScrollView.ResetPosition();
	}

	/// <summary>
	/// Re-initialises rows in place from a fresh list and selects and scrolls to the row with the
	/// given guid. When the list length no longer matches the row count, as after an item is added
	/// or removed, nothing is updated.
	/// </summary>
	private void UpadeEquipSlotStoneList(long lGuid)
	{
		List<CItem> onEquipList = GetOnEquipList();
		if (onEquipList.Count != m_EquipGrid.transform.childCount)
		{
			return;
		}
		for (int i = 0; i < m_EquipGrid.transform.childCount; i++)
		{
			EquipSetStoneItem equipSetStoneItem = CheckAndAddComp<EquipSetStoneItem>(m_EquipGrid.transform.GetChild(i).gameObject);
			// Rows are refilled by index, so row i shows list entry i after re-sorting even if it
			// held a different item before.
			equipSetStoneItem.InitEquipSetStone(onEquipList[i]);
			equipSetStoneItem.SetSelectFalse();
			if (equipSetStoneItem.EquipItem.ItemGuid == lGuid)
			{
				MoveScrollView(i);
				equipSetStoneItem.SetSelectTrue();
			}
		}
	}

	/// <summary>
	/// Uses fixed targets that do not depend on cellHeight: indexes 0 to 4 spring to y = -10 and
	/// anything higher springs to y = 364, both at strength 20. For example, index 5 and index 12
	/// end at the same offset.
	/// </summary>
	private void MoveScrollView(int nIndex)
	{
		if (nIndex <= 4)
		{
			SpringPanel.Begin(m_EquipScrollView.gameObject, new Vector3(0f, -10f, 0f), 20f);
		}
		else
		{
			SpringPanel.Begin(m_EquipScrollView.gameObject, new Vector3(0f, 364f, 0f), 20f);
		}
	}

	/// <summary>
	/// Never returns null, only an empty list, which UpadeEquipSlotStoneList relies on when it
	/// reads Count. Items whose equipment table Component equals 10 are left out, and the rest are
	/// sorted with EquipItemCompare.
	/// </summary>
	private List<CItem> GetOnEquipList()
	{
		List<CItem> onEquipList = new List<CItem>();
		List<CItem> equipPackList = GameManager.gameManager.PlayerDataPool.EquipPack.GetList();
		if (equipPackList != null && equipPackList.Count != 0)
		{
			for (int i = 0; i < equipPackList.Count; i++)
			{
				CItem cItem = equipPackList[i];
				if (cItem.GetEquipAttrTab.Component != 10)
				{
					onEquipList.Add(cItem);
				}
			}
			if (onEquipList != null && onEquipList.Count != 0)
			{
				EquipItemCompare comparer = new EquipItemCompare();
				onEquipList.Sort(comparer);
			}
		}
		return onEquipList;
	}

	/// <summary>
	/// Re-initialises only the socket at CacheSelectHoleIndex with the manager's current stone
	/// data. When nType is 1, it also plays the named UI effect under the matching effect root. No
	/// refresh happens when the manager returns null.
	/// </summary>
	private void UpdateholeByInsertStone(int nType)
	{
		int cacheSelectHoleIndex = GameManager.gameManager.EquipSetStoneManager.CacheSelectHoleIndex;
		EquipSetStone equipSetStone = GameManager.gameManager.EquipSetStoneManager.GetEquipSetStone();
		if (equipSetStone != null)
		{
			CheckAndAddComp<HoleItem>(m_HoleList.transform.GetChild(cacheSelectHoleIndex).gameObject).InitHole(equipSetStone, cacheSelectHoleIndex);
			if (nType == 1)
			{
				EffectManager.Instance.CreateEffect("UIEffect/BG_UI_qiling_01", m_EffectRoots[cacheSelectHoleIndex], 0, "BG_UI_qiling_01", 1000);
			}
		}
	}

	/// <summary>
	/// Clears the selected state on every socket child, not just the first two.
	/// </summary>
	private void SetHoleSelectAllFasle()
	{
		for (int i = 0; i < m_HoleList.transform.childCount; i++)
		{
			CheckAndAddComp<HoleItem>(m_HoleList.transform.GetChild(i).gameObject).SetSelectFalse();
		}
	}

	/// <summary>
	/// Points the equipment control at vItem and initialises socket child i from suit entry i, so
	/// the entry count must not exceed the socket children. The list is dereferenced without a null
	/// check; the selection methods check it before calling, but the event path does not.
	/// </summary>
	private void ShowHoleList(CItem vItem)
	{
		m_SelectEquipCtrl.ChangeItem(vItem);
		int equipComponetByGuId = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(vItem.ItemGuid);
		List<EquipSetStone> equipSuitStone = GameManager.gameManager.PlayerDataPool.GetEquipSuitStone(equipComponetByGuId);
		for (int i = 0; i < equipSuitStone.Count; i++)
		{
			GameObject holeObj = m_HoleList.transform.GetChild(i).gameObject;
			CheckAndAddComp<HoleItem>(holeObj).InitHole(equipSuitStone[i], i);
		}
		if (equipSuitStone.Count <= 0)
		{
			return;
		}
		// Auto-clicks one socket using the red-point priority: socket 0, then socket 1, else
		// socket 0. For socket 1 the cached index is set before the click, and for socket 0 it is
		// set after the click.
		HoleItem holeItem = CheckAndAddComp<HoleItem>(m_HoleList.transform.GetChild(0).gameObject);
		HoleItem holeItem2 = CheckAndAddComp<HoleItem>(m_HoleList.transform.GetChild(1).gameObject);
		if (holeItem.IsRedPoint)
		{
			holeItem.ItemBtnOnClcik();
			GameManager.gameManager.EquipSetStoneManager.CacheSelectHoleIndex = 0;
		}
		else if (holeItem2.IsRedPoint)
		{
			GameManager.gameManager.EquipSetStoneManager.CacheSelectHoleIndex = 1;
			holeItem2.ItemBtnOnClcik();
		}
		else
		{
			GameManager.gameManager.EquipSetStoneManager.CacheSelectHoleIndex = 0;
			holeItem.ItemBtnOnClcik();
		}
	}

	/// <summary>
	/// UpdateStoneInfo runs first so costs and buttons match the cached socket. The suit step runs
	/// last and sets m_NoEffectPanel and m_CurSuitPanel again, overriding whatever the caller set
	/// just before.
	/// </summary>
	private void UpdateStoneEffect(EquipSetStone vHoleData, bool isActive)
	{
		UpdateStoneInfo();
		UpdateLonelyStoneEffect(vHoleData, isActive);
		UpdateLonelySuitEffect(vHoleData, isActive);
	}

	/// <summary>
	/// Finds the cost row whose Component matches the selected equipment's slot and whose 1-based
	/// Hole, minus one, equals the cached socket index. For example, Hole 2 matches index 1. The
	/// first match in dictionary enumeration wins.
	/// </summary>
	private void UpdateStoneInfo()
	{
		Tab_EquipSlotSetAttr equipSlotSetAttrData = GameManager.gameManager.EquipSetStoneManager.GetEquipSlotSetAttrData();
		if (equipSlotSetAttrData == null)
		{
			return;
		}
		EquipSetStone equipSetStone = GameManager.gameManager.EquipSetStoneManager.GetEquipSetStone();
		int equipComponetByGuId = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(GameManager.gameManager.EquipSetStoneManager.CacheSelectEquip.ItemGuid);
		int cacheSelectHoleIndex = GameManager.gameManager.EquipSetStoneManager.CacheSelectHoleIndex;
		Tab_EquipSlotSetCost tab_EquipSlotSetCost = null;
		foreach (KeyValuePair<int, Tab_EquipSlotSetCost> datum in DataInstance<Tab_EquipSlotSetCost>.Instance.GetData())
		{
			Tab_EquipSlotSetCost value = datum.Value;
			if (value.Component == equipComponetByGuId && value.Hole - 1 == cacheSelectHoleIndex)
			{
				tab_EquipSlotSetCost = value;
				break;
			}
		}
		if (tab_EquipSlotSetCost != null)
		{
			// A fresh CItem carrying only ItemId serves as a display template for the cost
			// control.
			CItem cItem = new CItem();
			cItem.ItemId = equipSlotSetAttrData.ItemID;
			m_StoneItemCtrl.ChangeItem(cItem);
			m_StoneItemCtrl.m_ShowGetPath = true;
			// Levels 0 to 14 index the per-level cost lists directly. At level 3, for example, the
			// main need is ItemFirstLevelList[3] and the special need is ItemSecondLevelList[3];
			// at level 15 or above, the count fields keep their previous values.
			if (equipSetStone.Level < 15)
			{
				m_CommonLock.SetActive(value: false);
				nCurCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(equipSlotSetAttrData.ItemID);
				nNeedCount = tab_EquipSlotSetCost.ItemFirstLevelList[equipSetStone.Level];
				// The current-count label gets one color when the owned count meets the need and
				// another when it falls short. The needed-count label is not recolored.
				m_CurCount.color = (nCurCount >= nNeedCount) ? ixlavo.hotfix.Utils.GetColorByString("1851a6") : ixlavo.hotfix.Utils.GetColorByString("ff0a0a");
				m_CurCount.text = nCurCount.ToString();
				m_NeedCount.text = nNeedCount.ToString();
				nSpecialCurCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(103200101);
				nSpecialNeedCount = tab_EquipSlotSetCost.ItemSecondLevelList[equipSetStone.Level];
				// The special need is stored even when it is not positive. A need of 0 means any
				// owned count passes the special check in the button handlers.
				if (nSpecialNeedCount > 0)
				{
					m_SpecialCountObj.SetActive(value: true);
					m_SpecialLock.SetActive(value: false);
					CItem cItem2 = new CItem();
					cItem2.ItemId = 103200101;
					m_SpecialStoneCtrl.ChangeItem(cItem2);
					m_SpecialStoneCtrl.m_ShowGetPath = true;
					m_SpecialCurCount.color = ((nSpecialCurCount >= nSpecialNeedCount) ? ixlavo.hotfix.Utils.GetColorByString("1851a6") : ixlavo.hotfix.Utils.GetColorByString("ff0a0a"));
					m_SpecialCurCount.text = nSpecialCurCount.ToString();
					m_SpecialNeedCount.text = nSpecialNeedCount.ToString();
				}
				else
				{
					m_SpecialStoneCtrl.ChangeItem(null);
					m_SpecialCountObj.SetActive(value: false);
					m_SpecialLock.SetActive(value: true);
				}
			}
		}
		else
		{
			m_StoneItemCtrl.ChangeItem(null);
			m_CountObj.SetActive(value: false);
			m_CommonLock.SetActive(value: true);
			m_SpecialStoneCtrl.ChangeItem(null);
			m_SpecialCountObj.SetActive(value: false);
			m_SpecialLock.SetActive(value: true);
		}
		// This block runs after the cost block and sets m_CountObj again from the level alone.
		// Level 0 shows activate, 1 to 14 show level up, and 15 or more show the full-level button
		// with both costs cleared and locked.
		if (equipSetStone.Level == 0)
		{
			m_ActiveBtn.SetActive(value: true);
			m_LevelUpBtn.SetActive(value: false);
			m_FullLevelBtn.SetActive(value: false);
			m_CountObj.SetActive(value: true);
		}
		else if (equipSetStone.Level < 15)
		{
			m_ActiveBtn.SetActive(value: false);
			m_LevelUpBtn.SetActive(value: true);
			m_FullLevelBtn.SetActive(value: false);
			m_CountObj.SetActive(value: true);
		}
		else
		{
			m_StoneItemCtrl.ChangeItem(null);
			m_SpecialStoneCtrl.ChangeItem(null);
			m_CommonLock.SetActive(value: true);
			m_SpecialLock.SetActive(value: true);
			m_ActiveBtn.SetActive(value: false);
			m_LevelUpBtn.SetActive(value: false);
			m_FullLevelBtn.SetActive(value: true);
			m_CountObj.SetActive(value: false);
			m_SpecialCountObj.SetActive(value: false);
		}
	}

	/// <summary>
	/// Lighter refresh on pack changes: it recomputes owned and needed counts and their labels but
	/// does not swap item controls or button states. When the special need is not positive, the
	/// special widgets keep what UpdateStoneInfo last set.
	/// </summary>
	private void UpdateItem()
	{
		Tab_EquipSlotSetAttr equipSlotSetAttrData = GameManager.gameManager.EquipSetStoneManager.GetEquipSlotSetAttrData();
		if (equipSlotSetAttrData == null)
		{
			return;
		}
		int equipComponetByGuId = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(GameManager.gameManager.EquipSetStoneManager.CacheSelectEquip.ItemGuid);
		int cacheSelectHoleIndex = GameManager.gameManager.EquipSetStoneManager.CacheSelectHoleIndex;
		Tab_EquipSlotSetCost tab_EquipSlotSetCost = null;
		foreach (KeyValuePair<int, Tab_EquipSlotSetCost> datum in DataInstance<Tab_EquipSlotSetCost>.Instance.GetData())
		{
			Tab_EquipSlotSetCost value = datum.Value;
			if (value.Component == equipComponetByGuId && value.Hole - 1 == cacheSelectHoleIndex)
			{
				tab_EquipSlotSetCost = value;
				break;
			}
		}
		if (tab_EquipSlotSetCost != null)
		{
			EquipSetStone equipSetStone = GameManager.gameManager.EquipSetStoneManager.GetEquipSetStone();
			// The main owned count is updated even at level 15 or above. The needed counts and
			// both special counts then keep their previous values, since the lists are only read
			// below level 15.
			nCurCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(equipSlotSetAttrData.ItemID);
			if (equipSetStone.Level < 15)
			{
				nNeedCount = tab_EquipSlotSetCost.ItemFirstLevelList[equipSetStone.Level];
				m_CurCount.color = ((nCurCount >= nNeedCount) ? ixlavo.hotfix.Utils.GetColorByString("1851a6") : ixlavo.hotfix.Utils.GetColorByString("ff0a0a"));
				m_CurCount.text = nCurCount.ToString();
				m_NeedCount.text = nNeedCount.ToString();
				nSpecialCurCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(103200101);
				nSpecialNeedCount = tab_EquipSlotSetCost.ItemSecondLevelList[equipSetStone.Level];
				if (nSpecialNeedCount > 0)
				{
					m_SpecialCountObj.SetActive(value: true);
					m_SpecialLock.SetActive(value: false);
					m_SpecialCurCount.color = ((nSpecialCurCount >= nSpecialNeedCount) ? ixlavo.hotfix.Utils.GetColorByString("1851a6") : ixlavo.hotfix.Utils.GetColorByString("ff0a0a"));
					m_SpecialCurCount.text = nSpecialCurCount.ToString();
					m_SpecialNeedCount.text = nSpecialNeedCount.ToString();
				}
			}
			else
			{
				m_CountObj.SetActive(value: false);
				m_SpecialCountObj.SetActive(value: false);
			}
		}
	}

	/// <summary>
	/// Shows the single attribute of the selected socket. The attribute row comes from
	/// SlotAttrIDList at the cached socket index and the attribute table. With isActive true it
	/// previews level 1, using quality color 1 and value index 0, and hides the next-level line.
	/// </summary>
	private void UpdateLonelyStoneEffect(EquipSetStone vHoleData, bool isActive)
	{
		Tab_EquipSlotSet equipSlotSetData = GameManager.gameManager.EquipSetStoneManager.GetEquipSlotSetData();
		if (equipSlotSetData == null)
		{
			return;
		}
		int cacheSelectHoleIndex = GameManager.gameManager.EquipSetStoneManager.CacheSelectHoleIndex;
		int vId = equipSlotSetData.SlotAttrIDList[cacheSelectHoleIndex];
		Tab_EquipSetStoneAttr dataById = DataInstance<Tab_EquipSetStoneAttr>.Instance.GetDataById(vId);
		if (dataById == null)
		{
			return;
		}
		int attrID = dataById.AttrID;
		if (isActive == true)
		{
			if (attrID != -1)
			{
				m_LonelyStoneCurEffect.text = $"{GameManager.gameManager.EquipSetStoneManager.GetQualityColor(1)}{StrDictionary.GetClientDictionaryString("#{" + attrID + "}")}+{GameManager.gameManager.EquipSetStoneManager.GetAttrValue(dataById, 0)}";
			}
			m_LonelyStoneNextEffect.gameObject.SetActive(value: false);
			return;
		}
		if (attrID != -1)
		{
			// The inactive path reads value index Level - 1, so it expects a stone level of at
			// least 1.
			m_LonelyStoneCurEffect.text = $"{GameManager.gameManager.EquipSetStoneManager.GetQualityColor(vHoleData.Level)}{StrDictionary.GetClientDictionaryString("#{" + attrID + "}")}+{GameManager.gameManager.EquipSetStoneManager.GetAttrValue(dataById, vHoleData.Level - 1)}";
		}
		if (vHoleData.Level < 15)
		{
			if (attrID != -1)
			{
				// The next-level gain is the difference between consecutive LevelAttrList entries.
				// At level 3 with entries 10, 25, 45, 70, it is 70 - 45 = 25, shown as "+25".
				int levelUpAdd = dataById.LevelAttrList[vHoleData.Level] - dataById.LevelAttrList[vHoleData.Level - 1];
				// For the listed attribute ids, the gain is divided by 100 with integer division
				// and shown as a percent. For example, 250 becomes "+2%" and 99 becomes "+0%".
				if (attrID == 22 || attrID == 23 || attrID == 24 || attrID == 25 || attrID == 26 || attrID == 27 || attrID == 28 || attrID == 29 || attrID == 32 || attrID == 33)
				{
					levelUpAdd /= 100;
					m_LonelyStoneNextEffect.text = "+" + levelUpAdd + "%";
				}
				else
				{
					m_LonelyStoneNextEffect.text = "+" + levelUpAdd;
				}
			}
			m_LonelyStoneNextEffect.gameObject.SetActive(value: true);
		}
		else
		{
			m_LonelyStoneNextEffect.gameObject.SetActive(value: false);
		}
	}

	/// <summary>
	/// Asks the manager whether the stone's item forms a suit, passing isActive, and receives the
	/// suit count in vSuitIndex. With a suit, active mode shows the level-1 suit preview, and
	/// inactive mode shows the next suit tier plus the current suit effect list. Without one, the
	/// suit panel is hidden and only the title text depends on isActive.
	/// </summary>
	private void UpdateLonelySuitEffect(EquipSetStone vHoleData, bool isActive)
	{
		Tab_EquipSlotSetAttr equipSlotSetAttrData = GameManager.gameManager.EquipSetStoneManager.GetEquipSlotSetAttrData();
		if (equipSlotSetAttrData == null)
		{
			return;
		}
		int vSuitIndex = 0;
		if (GameManager.gameManager.EquipSetStoneManager.IsHaveSuit(equipSlotSetAttrData.ItemID, equipSlotSetAttrData, out vSuitIndex, isActive == true))
		{
			m_LonelySuitPanel.SetActive(value: true);
			if (isActive == true)
			{
				m_NoEffectPanel.SetActive(value: true);
				m_CurSuitPanel.SetActive(value: false);
				m_TitleName.text = StrDictionary.GetSimpleString(1662431);
				UpdateActiveSuitEffect(equipSlotSetAttrData, vSuitIndex);
			}
			else
			{
				m_NoEffectPanel.SetActive(value: false);
				m_CurSuitPanel.SetActive(value: true);
				m_TitleName.text = StrDictionary.GetSimpleString(1662433);
				UpdateNextSuitEffect(equipSlotSetAttrData, vSuitIndex);
				UpdateCurSuitEffect(vHoleData.Id);
			}
		}
		else
		{
			m_NoEffectPanel.SetActive(value: true);
			m_CurSuitPanel.SetActive(value: false);
			m_LonelySuitPanel.SetActive(value: false);
			if (isActive == true)
			{
				m_TitleName.text = StrDictionary.GetSimpleString(1662431);
			}
			else
			{
				m_TitleName.text = StrDictionary.GetSimpleString(1662432);
			}
		}
	}

	/// <summary>
	/// Finds the first SetNumList index equal to nSuitNum, skipping -1 entries, and hides the suit
	/// panel when none matches. nLevel 1 and higher levels choose different titles and a different
	/// CacheTipMessage suffix. Every row's Up marker is shown only when nLevel is not 1.
	/// </summary>
	private void UpdateActiveSuitEffect(Tab_EquipSlotSetAttr vSuitData, int nSuitNum, int nLevel = 1)
	{
		bool found = false;
		int setIndex = 0;
		for (int i = 0; i < vSuitData.SetNumList.Count; i++)
		{
			// For example, with SetNumList 2, 4, 6 and nSuitNum 4, setIndex becomes 1 and the Set2
			// columns are used. A match at index 3 or later passes no case below, so the labels
			// keep their previous text.
			if (vSuitData.SetNumList[i] != -1 && vSuitData.SetNumList[i] == nSuitNum)
			{
				setIndex = i;
				found = true;
				break;
			}
		}
		if (!found)
		{
			m_LonelySuitPanel.SetActive(value: false);
			return;
		}
		m_LonelySuitPanel.SetActive(value: true);
		if (nLevel == 1)
		{
			m_LonolySuitStoneTitle.text = StrDictionary.GetSimpleString(1662433);
			GameManager.gameManager.EquipSetStoneManager.CacheTipMessage = vSuitData.Name + nSuitNum + StrDictionary.GetSimpleString(1662434);
		}
		else
		{
			m_LonolySuitStoneTitle.text = StrDictionary.GetSimpleString(1662435);
			GameManager.gameManager.EquipSetStoneManager.CacheTipMessage = vSuitData.Name + nSuitNum + StrDictionary.GetSimpleString(1662436);
		}
		// The title joins the quality color for nLevel, a bracket, the suit count and a dictionary
		// suffix.
		m_LonolySuitTitle.text = $"{GameManager.gameManager.EquipSetStoneManager.GetQualityColor(nLevel)}【{nSuitNum}{StrDictionary.GetSimpleString(1662437)}";
		// setIndex 0, 1 and 2 map to the Set1, Set2 and Set3 attribute columns. Each effect-root child
		// uses its own index as the column index, so only the first four children can be filled.
		switch (setIndex)
		{
		case 0:
			for (int k = 0; k < m_LonelySuitEffectRoot.transform.childCount; k++)
			{
				Transform child = m_LonelySuitEffectRoot.transform.GetChild(k);
				UILabel attrLabel = child.transform.Find("AttrValue").GetComponent<UILabel>();
				SetSuitStoneAttr_0(attrLabel, vSuitData, k, nLevel);
				if (nLevel == 1)
				{
					child.Find("Up").gameObject.SetActive(value: false);
				}
				else
				{
					child.Find("Up").gameObject.SetActive(value: true);
				}
			}
			break;
		case 1:
			for (int j = 0; j < m_LonelySuitEffectRoot.transform.childCount; j++)
			{
				Transform child = m_LonelySuitEffectRoot.transform.GetChild(j);
				UILabel attrLabel = child.transform.Find("AttrValue").GetComponent<UILabel>();
				SetSuitStoneAttr_1(attrLabel, vSuitData, j, nLevel);
				if (nLevel == 1)
				{
					child.Find("Up").gameObject.SetActive(value: false);
				}
				else
				{
					child.Find("Up").gameObject.SetActive(value: true);
				}
			}
			break;
		case 2:
			for (int l = 0; l < m_LonelySuitEffectRoot.transform.childCount; l++)
			{
				Transform child = m_LonelySuitEffectRoot.transform.GetChild(l);
				UILabel attrLabel = child.transform.Find("AttrValue").GetComponent<UILabel>();
				SetSuitStoneAttr_2(attrLabel, vSuitData, l, nLevel);
				if (nLevel == 1)
				{
					child.Find("Up").gameObject.SetActive(value: false);
				}
				else
				{
					child.Find("Up").gameObject.SetActive(value: true);
				}
			}
			break;
		}
	}

	/// <summary>
	/// Fills one label from Set1 column nIndex, using value index nLevel - 1. A column id of -1
	/// hides the label; nothing in this class sets it active again, so a hidden label stays hidden
	/// on later refreshes. An attribute id of -1 leaves the text unchanged.
	/// </summary>
	private void SetSuitStoneAttr_0(UILabel vLabel, Tab_EquipSlotSetAttr vSuitData, int nIndex, int nLevel)
	{
		Tab_EquipSetStoneAttr dataById = null;
		switch (nIndex)
		{
		case 0:
			if (vSuitData.Set1AttrID0 != -1)
			{
				dataById = DataInstance<Tab_EquipSetStoneAttr>.Instance.GetDataById(vSuitData.Set1AttrID0);
				if (dataById.AttrID != -1)
				{
					vLabel.text = $"{GameManager.gameManager.EquipSetStoneManager.GetQualityColor(nLevel)}{StrDictionary.GetClientDictionaryString("#{" + dataById.AttrID + "}")}+{GameManager.gameManager.EquipSetStoneManager.GetAttrValue(dataById, nLevel - 1)}";
				}
			}
			else
			{
				vLabel.gameObject.SetActive(value: false);
			}
			break;
		case 1:
			if (vSuitData.Set1AttrID1 != -1)
			{
				dataById = DataInstance<Tab_EquipSetStoneAttr>.Instance.GetDataById(vSuitData.Set1AttrID1);
				if (dataById.AttrID != -1)
				{
					vLabel.text = $"{GameManager.gameManager.EquipSetStoneManager.GetQualityColor(nLevel)}{StrDictionary.GetClientDictionaryString("#{" + dataById.AttrID + "}")}+{GameManager.gameManager.EquipSetStoneManager.GetAttrValue(dataById, nLevel - 1)}";
				}
			}
			else
			{
				vLabel.gameObject.SetActive(value: false);
			}
			break;
		case 2:
			if (vSuitData.Set1AttrID2 != -1)
			{
				dataById = DataInstance<Tab_EquipSetStoneAttr>.Instance.GetDataById(vSuitData.Set1AttrID2);
				if (dataById.AttrID != -1)
				{
					vLabel.text = $"{GameManager.gameManager.EquipSetStoneManager.GetQualityColor(nLevel)}{StrDictionary.GetClientDictionaryString("#{" + dataById.AttrID + "}")}+{GameManager.gameManager.EquipSetStoneManager.GetAttrValue(dataById, nLevel - 1)}";
				}
			}
			else
			{
				vLabel.gameObject.SetActive(value: false);
			}
			break;
		case 3:
			if (vSuitData.Set1AttrID3 != -1)
			{
				dataById = DataInstance<Tab_EquipSetStoneAttr>.Instance.GetDataById(vSuitData.Set1AttrID3);
				if (dataById.AttrID != -1)
				{
					vLabel.text = $"{GameManager.gameManager.EquipSetStoneManager.GetQualityColor(nLevel)}{StrDictionary.GetClientDictionaryString("#{" + dataById.AttrID + "}")}+{GameManager.gameManager.EquipSetStoneManager.GetAttrValue(dataById, nLevel - 1)}";
				}
			}
			else
			{
				vLabel.gameObject.SetActive(value: false);
			}
			break;
		}
	}

	/// <summary>
	/// Same column rules as SetSuitStoneAttr_0, reading the Set2 columns.
	/// </summary>
	private void SetSuitStoneAttr_1(UILabel vLabel, Tab_EquipSlotSetAttr vSuitData, int nIndex, int nLevel)
	{
		Tab_EquipSetStoneAttr dataById = null;
		switch (nIndex)
		{
		case 0:
			if (vSuitData.Set2AttrID0 != -1)
			{
				dataById = DataInstance<Tab_EquipSetStoneAttr>.Instance.GetDataById(vSuitData.Set2AttrID0);
				if (dataById.AttrID != -1)
				{
					vLabel.text = $"{GameManager.gameManager.EquipSetStoneManager.GetQualityColor(nLevel)}{StrDictionary.GetClientDictionaryString("#{" + dataById.AttrID + "}")}+{GameManager.gameManager.EquipSetStoneManager.GetAttrValue(dataById, nLevel - 1)}";
				}
			}
			else
			{
				vLabel.gameObject.SetActive(value: false);
			}
			break;
		case 1:
			if (vSuitData.Set2AttrID1 != -1)
			{
				dataById = DataInstance<Tab_EquipSetStoneAttr>.Instance.GetDataById(vSuitData.Set2AttrID1);
				if (dataById.AttrID != -1)
				{
					vLabel.text = $"{GameManager.gameManager.EquipSetStoneManager.GetQualityColor(nLevel)}{StrDictionary.GetClientDictionaryString("#{" + dataById.AttrID + "}")}+{GameManager.gameManager.EquipSetStoneManager.GetAttrValue(dataById, nLevel - 1)}";
				}
			}
			else
			{
				vLabel.gameObject.SetActive(value: false);
			}
			break;
		case 2:
			if (vSuitData.Set2AttrID2 != -1)
			{
				dataById = DataInstance<Tab_EquipSetStoneAttr>.Instance.GetDataById(vSuitData.Set2AttrID2);
				if (dataById.AttrID != -1)
				{
					vLabel.text = $"{GameManager.gameManager.EquipSetStoneManager.GetQualityColor(nLevel)}{StrDictionary.GetClientDictionaryString("#{" + dataById.AttrID + "}")}+{GameManager.gameManager.EquipSetStoneManager.GetAttrValue(dataById, nLevel - 1)}";
				}
			}
			else
			{
				vLabel.gameObject.SetActive(value: false);
			}
			break;
		case 3:
			if (vSuitData.Set2AttrID3 != -1)
			{
				dataById = DataInstance<Tab_EquipSetStoneAttr>.Instance.GetDataById(vSuitData.Set2AttrID3);
				if (dataById.AttrID != -1)
				{
					vLabel.text = $"{GameManager.gameManager.EquipSetStoneManager.GetQualityColor(nLevel)}{StrDictionary.GetClientDictionaryString("#{" + dataById.AttrID + "}")}+{GameManager.gameManager.EquipSetStoneManager.GetAttrValue(dataById, nLevel - 1)}";
				}
			}
			else
			{
				vLabel.gameObject.SetActive(value: false);
			}
			break;
		}
	}

	/// <summary>
	/// Same column rules as SetSuitStoneAttr_0, reading the Set3 columns.
	/// </summary>
	private void SetSuitStoneAttr_2(UILabel vLabel, Tab_EquipSlotSetAttr vSuitData, int nIndex, int nLevel)
	{
		Tab_EquipSetStoneAttr dataById = null;
		switch (nIndex)
		{
		case 0:
			if (vSuitData.Set3AttrID0 != -1)
			{
				dataById = DataInstance<Tab_EquipSetStoneAttr>.Instance.GetDataById(vSuitData.Set3AttrID0);
				if (dataById.AttrID != -1)
				{
					vLabel.text = $"{GameManager.gameManager.EquipSetStoneManager.GetQualityColor(nLevel)}{StrDictionary.GetClientDictionaryString("#{" + dataById.AttrID + "}")}+{GameManager.gameManager.EquipSetStoneManager.GetAttrValue(dataById, nLevel - 1)}";
				}
			}
			else
			{
				vLabel.gameObject.SetActive(value: false);
			}
			break;
		case 1:
			if (vSuitData.Set3AttrID1 != -1)
			{
				dataById = DataInstance<Tab_EquipSetStoneAttr>.Instance.GetDataById(vSuitData.Set3AttrID1);
				if (dataById.AttrID != -1)
				{
					vLabel.text = $"{GameManager.gameManager.EquipSetStoneManager.GetQualityColor(nLevel)}{StrDictionary.GetClientDictionaryString("#{" + dataById.AttrID + "}")}+{GameManager.gameManager.EquipSetStoneManager.GetAttrValue(dataById, nLevel - 1)}";
				}
			}
			else
			{
				vLabel.gameObject.SetActive(value: false);
			}
			break;
		case 2:
			if (vSuitData.Set3AttrID2 != -1)
			{
				dataById = DataInstance<Tab_EquipSetStoneAttr>.Instance.GetDataById(vSuitData.Set3AttrID2);
				if (dataById.AttrID != -1)
				{
					vLabel.text = $"{GameManager.gameManager.EquipSetStoneManager.GetQualityColor(nLevel)}{StrDictionary.GetClientDictionaryString("#{" + dataById.AttrID + "}")}+{GameManager.gameManager.EquipSetStoneManager.GetAttrValue(dataById, nLevel - 1)}";
				}
			}
			else
			{
				vLabel.gameObject.SetActive(value: false);
			}
			break;
		case 3:
			if (vSuitData.Set3AttrID3 != -1)
			{
				dataById = DataInstance<Tab_EquipSetStoneAttr>.Instance.GetDataById(vSuitData.Set3AttrID3);
				if (dataById.AttrID != -1)
				{
					vLabel.text = $"{GameManager.gameManager.EquipSetStoneManager.GetQualityColor(nLevel)}{StrDictionary.GetClientDictionaryString("#{" + dataById.AttrID + "}")}+{GameManager.gameManager.EquipSetStoneManager.GetAttrValue(dataById, nLevel - 1)}";
				}
			}
			else
			{
				vLabel.gameObject.SetActive(value: false);
			}
			break;
		}
	}

	/// <summary>
	/// The manager returns the next suit level and, through the out value, the suit count to look
	/// up. These become UpdateActiveSuitEffect's nSuitNum and nLevel, so a next level other than 1
	/// shows the Up markers.
	/// </summary>
	private void UpdateNextSuitEffect(Tab_EquipSlotSetAttr vSuitData, int nSuitNum)
	{
		int vSuitIndex = 0;
		int nextLevel = GameManager.gameManager.EquipSetStoneManager.GetNextLevel(vSuitData.ItemID, nSuitNum, out vSuitIndex);
		UpdateActiveSuitEffect(vSuitData, vSuitIndex, nextLevel);
	}

	/// <summary>
	/// Fills the current effect list for the stone id in its inactive mode, then resets that scroll
	/// view so the refreshed content starts at the top.
	/// </summary>
	private void UpdateCurSuitEffect(int nStoneId)
	{
		if (m_StoneEffectItem != null)
		{
			m_StoneEffectItem.InitStoneEffect(nStoneId, false);
			m_CurScrollView.ResetPosition();
		}
	}

	/// <summary>
	/// Checks run in order, and the first failure shows a tip and stops. First, some socket must be
	/// selected. Next, socket index 1 with player level below 300 is refused. Finally, both owned
	/// counts must meet their needs before OnInsertHole is called.
	/// </summary>
	public void ActiveBtnOnClcik()
	{
		bool hasSelectedHole = false;
		for (int i = 0; i < m_HoleList.transform.childCount; i++)
		{
			HoleItem holeItem = CheckAndAddComp<HoleItem>(m_HoleList.transform.GetChild(i).gameObject);
			if (holeItem.IsSelect)
			{
				hasSelectedHole = holeItem.IsSelect;
				break;
			}
		}
		if (!hasSelectedHole)
		{
			MessageTipManager.ShowTips(4401);
		}
		else if (GameManager.gameManager.EquipSetStoneManager.CacheSelectHoleIndex == 1 && GameManager.gameManager.PlayerDataPool.AttrData.Level < 300)
		{
			MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662439));
		}
		else if (nCurCount >= nNeedCount && nSpecialCurCount >= nSpecialNeedCount)
		{
			GameManager.gameManager.EquipSetStoneManager.OnInsertHole();
		}
		else
		{
			MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662440));
		}
	}

	/// <summary>
	/// Uses only the cached counts from the last refresh, with no socket-selection or player-level
	/// check, before calling the manager's LevelUp.
	/// </summary>
	public void LevelUpBtnOnClick()
	{
		if (nCurCount >= nNeedCount && nSpecialCurCount >= nSpecialNeedCount)
		{
			GameManager.gameManager.EquipSetStoneManager.LevelUp();
		}
		else
		{
			MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662440));
		}
	}

	/// <summary>
	/// Opens the help box with two client dictionary strings, left-aligned.
	/// </summary>
	public void HelpBtnOnClick()
	{
		string clientDictionaryString = StrDictionary.GetClientDictionaryString("#{8001}");
		string clientDictionaryString2 = StrDictionary.GetClientDictionaryString("#{8000}");
		HelpTipsUI.OpenWaitBox(clientDictionaryString, clientDictionaryString2, NGUIText.Alignment.Left);
	}

	/// <summary>
	/// Opens UI 210 only when the manager's stone dictionary has at least one key; otherwise it
	/// shows a tip.
	/// </summary>
	public void LookAllBtnOnClick()
	{
		if (GetEquipStoneList().Count > 0)
		{
			UIManager.ShowUI(210, null);
		}
		else
		{
			MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662441));
		}
	}

	/// <summary>
	/// Copies the keys of the manager's stone dictionary in enumeration order; the view-all button
	/// uses only the count.
	/// </summary>
	public List<int> GetEquipStoneList()
	{
		Dictionary<int, List<EquipSetStone>> stoneDict = GameManager.gameManager.EquipSetStoneManager.GetStoneDict();
		List<int> list = new List<int>();
		foreach (KeyValuePair<int, List<EquipSetStone>> item in stoneDict)
		{
			list.Add(item.Key);
		}
		return list;
	}

	/// <summary>
	/// Converts the equipment control's world position into the first UIRoot's local space and
	/// moves it 36 units left. It then opens item tips for the control's current item at that
	/// point.
	/// </summary>
	public void SelectEquipBtnOnClick()
	{
		Vector3 vector = UIRoot.list[0].transform.InverseTransformPoint(m_SelectEquipCtrl.rootTransform.position);
		vector.x -= 36f;
		PopTip.Instance.ToPopItemTips(m_SelectEquipCtrl.Item, m_SelectEquipCtrl, vector, true, false, false, -1, -1, false, -1);
	}

	/// <summary>
	/// Unregisters all event handlers before clearing manager data, so no handler can run against
	/// cleared data during teardown.
	/// </summary>
	public override void Dispose()
	{
		HandleOnDisable();
		OnDestroy();
	}
}
