/*
 * Drives the rune combine panel: a scrollable list of combine recipes grouped by type, and a
 * detail area showing the target rune, the gold cost, up to two required runes with owned counts,
 * the predicted level, the attributes and the success rate. Awake binds the widgets, builds the
 * list once from the Tab_ItemCompoundBase table and creates the hidden effect. Clicking a group
 * expands it; clicking a recipe stores its ID in CurId and redraws the detail area through
 * InitComposePanel. The combine button sends a CG_NewCompound_Ask request, and a later
 * Rune_Compose event refreshes the panel and replays the effect, while bag and mission updates
 * also redraw it during enable.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Shark;
using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;
using Games.LogicObj;
using Games.Item;
using Games.Mission;


/// <summary>
/// The selection state is CurId plus LastClickButton; each redraw derives every label from the
/// tables and RuneData, so nothing else needs resetting between selections.
/// </summary>
internal class RuneComposeUILogic : ComponentBase
{
	private GameObject RuneComposeItemPrefab;
	private UITable RuneComposeList;
	private UIScrollView ScrollView;
	private UILabel RuneComposeDesc;

	private UIItemCtrl TargetItemCtrl;
	private UIItemCtrl GoldItemCtrl;
	/// <summary>
	/// Exactly two required-rune slots; recipes with more requirements show only the first two, and
	/// RuneAttr likewise holds two attribute labels.
	/// </summary>
	private UIItemCtrl[]ComposeItemCtrl=new UIItemCtrl[2];
	private UILabel TargetName;
	private UILabel[] RuneAttr=new UILabel[2];
	private UILabel RateLabel;
	private UIButton ComposeBtn;
	private Transform EffectParent;
	private GameObject EffectPrefab;
	private GameObject Effect;

	/// <summary>
	/// Compound ID of the selected recipe; -1 means nothing is selected, which makes
	/// InitComposePanel hide the detail widgets and OnComposeBtnClick do nothing.
	/// </summary>
	private int CurId=-1;
	/// <summary>
	/// Button of the selected recipe, kept disabled as a selection marker and re-enabled when
	/// another unlocked recipe is picked.
	/// </summary>
	private UIButton LastClickButton;

	private AttributeList m_attrlist;
	/// <summary>
	/// Read through GameManager on each access rather than cached, so it reflects the current
	/// player data pool.
	/// </summary>
	private RuneData RuneData
	{
		get {return GameManager.gameManager.PlayerDataPool.RuneData;}
	}

	/// <summary>
	/// Order matters: InitBind fills the widget fields that Init uses to build the list, and
	/// EffectPrefab must be bound before it is instantiated.
	/// </summary>
	public override void Awake()
	{
		InitBind();
		Init();
		Effect = UnityEngine.Object.Instantiate<GameObject>(EffectPrefab, EffectParent);
		Effect.SetActive(false);
		// Passing true includes renderers on inactive children, so the sorting layer reaches the
		// whole effect even though it was just deactivated.
		Renderer[] renderers = Effect.GetComponentsInChildren<Renderer>(true);
		foreach (Renderer renderer in renderers)
		{
			renderer.sortingLayerName = "TYPE_POP";
		}
		UIManager.SetLabel(RuneComposeDesc, StrDictionary.GetClientDictionaryString("#{4906}"));
		// Runs the enable handler directly with this object's name so the first setup does not
		// wait for a CommonUIState_OnEnable broadcast.
		HandleOnEnable(rootObj.name);
		CEventManager.Instance.RegisterEvent<string>(EEventType.CommonUIState_OnEnable, HandleOnEnable);
		CEventManager.Instance.RegisterEvent<string>(EEventType.CommonUIState_OnDisable, HandleOnDisable);
	}

	private void HandleOnEnable(string str)
	{
		// The enable and disable broadcasts reach every listener with an object name, so only
		// events for this object are handled.
		if (!IsEqualObjName(str))
		{
			return;
		}
		InitComposePanel();
		// Registered on each enable and removed in HandleOnDisable; the pairs must stay matched or
		// a redraw handler could be added twice.
		CEventManager.Instance.RegisterEvent(EEventType.Bag_RefreshBagItem, InitComposePanel);
		CEventManager.Instance.RegisterEvent<int>(EEventType.Rune_Compose, OnCompose);
		CEventManager.Instance.RegisterEvent(EEventType.Mission_Data_Update, InitComposePanel);
		// Records the compose tab so RuneControlUILogic.Start can reopen it through
		// UIManager.GetCacheUIInfo.
		UIManager.AddCacheUIInfo((int)RuneControlUILogic.RuneTabType.RuneCompose);
	}

	private void HandleOnDisable(string str)
	{
		if (!IsEqualObjName(str))
		{
			return;
		}
		CEventManager.Instance.UnRegisterEvent(EEventType.Bag_RefreshBagItem, InitComposePanel);
		CEventManager.Instance.UnRegisterEvent<int>(EEventType.Rune_Compose, OnCompose);
		CEventManager.Instance.UnRegisterEvent(EEventType.Mission_Data_Update, InitComposePanel);
		// Hides the effect so it is not left showing when the panel is enabled again.
		Effect.SetActive(false);
	}

	/// <summary>
	/// The indices follow the prefab's attribute list: objects 0 to 14 and button 0 must keep this
	/// order or fields bind to the wrong widgets.
	/// </summary>
	private void InitBind()
	{
		m_attrlist = GetAttrList();
		RuneComposeItemPrefab = m_attrlist.m_lstGameObj[0];
		RuneComposeList = m_attrlist.m_lstGameObj[1].GetComponent<UITable>();
		ScrollView = m_attrlist.m_lstGameObj[2].GetComponent<UIScrollView>();
		RuneComposeDesc = m_attrlist.m_lstGameObj[3].GetComponent<UILabel>();
		TargetItemCtrl = CheckAndAddComp<UIItemCtrl>(m_attrlist.m_lstGameObj[4]);
		GoldItemCtrl = CheckAndAddComp<UIItemCtrl>(m_attrlist.m_lstGameObj[5]);
		ComposeItemCtrl[0] = CheckAndAddComp<UIItemCtrl>(m_attrlist.m_lstGameObj[6]);
		ComposeItemCtrl[1] = CheckAndAddComp<UIItemCtrl>(m_attrlist.m_lstGameObj[7]);
		TargetName = m_attrlist.m_lstGameObj[8].GetComponent<UILabel>();
		RuneAttr[0] = m_attrlist.m_lstGameObj[9].GetComponent<UILabel>();
		RuneAttr[1] = m_attrlist.m_lstGameObj[10].GetComponent<UILabel>();
		RateLabel = m_attrlist.m_lstGameObj[11].GetComponent<UILabel>();
		ComposeBtn = m_attrlist.m_lstGameObj[12].GetComponent<UIButton>();
		EffectParent = m_attrlist.m_lstGameObj[13].transform;
		EffectPrefab = m_attrlist.m_lstGameObj[14];
		UIEventListener.Get(m_attrlist.m_lstUIButton[0].gameObject).onClick = OnComposeBtnClick;
	}

	/// <summary>
	/// go is a group header; SetAllParentChildFalse collapses every group and returns this header's
	/// sibling index, then only this group is expanded and the scroll view is offset by 62 per
	/// index, e.g. index 3 gives 186, before being clamped to its bounds.
	/// </summary>
	public void OnRuneComposeParentBtnClick(GameObject go)
	{
		int startPos = SetAllParentChildFalse(go);
		SetComposeParentActive(go.transform, true);
		// Reposition must follow the toggling of the child lists so the table lays out the new
		// heights before the scroll offset is applied.
		RuneComposeList.Reposition();
		UIManager.SetScrollViewOffset(ScrollView, startPos * 62, true);
		ScrollView.RestrictWithinBounds(true);
	}

	public void OnRuneComposeItemBtnClick(GameObject go)
	{
		// The entry's name is the recipe ID set by ResetRuneComposeItem, so a non-numeric name or
		// an unknown ID is ignored.
		int result = -1;
		if (!int.TryParse(go.name, out result))
		{
			return;
		}
		Tab_ItemCompoundBase compound = DataInstance<Tab_ItemCompoundBase>.Instance.GetDataById(result);
		if (compound == null)
		{
			return;
		}
		// Locked recipes are rejected here; IsComposeUnLock also shows the locked tip naming the
		// required tower.
		if (!IsComposeUnLock(compound.CompoundID))
		{
			return;
		}
		if (LastClickButton != null)
		{
			LastClickButton.isEnabled = true;
		}
		UIButton button = go.GetComponent<UIButton>();
		if (button != null)
		{
			button.isEnabled = false;
			LastClickButton = button;
		}
		CurId = result;
		InitComposePanel();
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
	}

	/// <summary>
	/// Only sends the request; nothing changes locally until a Rune_Compose event reaches
	/// OnCompose. The lock check runs again at send time with the current mission data.
	/// </summary>
	public void OnComposeBtnClick(GameObject go)
	{
		if (CurId < 0)
		{
			return;
		}
		Tab_ItemCompoundBase compoundBase = DataInstance<Tab_ItemCompoundBase>.Instance.GetDataById(CurId);
		if (compoundBase == null || !IsComposeUnLock(compoundBase.CompoundID))
		{
			return;
		}
		GC_DispatchEventList.GC_SearchFriend_Ret.CG_NewCompound_Ask cG_NewCompound_Ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_NewCompound_Ask();
		cG_NewCompound_Ask.ItemId = CurId;
		cG_NewCompound_Ask.IsEquipCompound = false;
		NetworkSystem.Instance.SendMessage(cG_NewCompound_Ask);
	}

	/// <summary>
	/// nAddExp is passed as the argument of tip 4907. Turning the effect off before on re-enables
	/// it even when it is still active from an earlier combine.
	/// </summary>
	private void OnCompose(int nAddExp)
	{
		InitComposePanel();
		MessageTipManager.ShowTips(4907, nAddExp);
		Effect.SetActive(false);
		Effect.SetActive(true);
		GameManager.gameManager.SoundManager.PlaySoundEffect(22032, 1f);
	}

	/// <summary>
	/// Builds the list once: each recipe whose Type divided by 100 is 3 (integer division, so types
	/// 300 to 399) goes under a group object named after its Type, e.g. Type 305 under the child
	/// "305", created from the prefab on first sight with its child list collapsed.
	/// </summary>
	private void Init()
	{
		Dictionary<int, Tab_ItemCompoundBase>.Enumerator enumerator = DataInstance<Tab_ItemCompoundBase>.Instance.GetData().GetEnumerator();
		while (enumerator.MoveNext())
		{
			KeyValuePair<int, Tab_ItemCompoundBase> entry = enumerator.Current;
			if (entry.Value.Type / 100 == 3)
			{
				bool bNew = false;
				Transform groupTrans = RuneComposeList.transform.Find(entry.Value.Type.ToString());
				if (groupTrans == null)
				{
					GameObject groupObject = UnityEngine.Object.Instantiate<GameObject>(RuneComposeItemPrefab, RuneComposeList.transform);
					groupObject.name = entry.Value.Type.ToString();
					ResetRuneComposeParent(groupObject.transform, entry.Value.Type);
					bNew = true;
					groupTrans = groupObject.transform;
					Transform newChildList = groupTrans.Find("ChildList");
					if (newChildList != null)
					{
						newChildList.gameObject.SetActive(false);
					}
				}
				Transform childList = groupTrans.Find("ChildList");
				if (childList != null)
				{
					// bNew tells ResetRuneComposeItem to reuse the template entry that came with a
					// freshly created group instead of cloning it.
					ResetRuneComposeItem(childList, entry.Value, bNew);
				}
			}
		}
		// ResetPosition follows Reposition so the scroll view starts from the finished layout.
		RuneComposeList.Reposition();
		ScrollView.ResetPosition();
	}

	/// <summary>
	/// nId is the group's Type, looked up in Tab_ItemCompoundType for the header text; with no row
	/// the header keeps the prefab label and gets no click handler.
	/// </summary>
	private void ResetRuneComposeParent(Transform trans, int nId)
	{
		Tab_ItemCompoundType compoundType = DataInstance<Tab_ItemCompoundType>.Instance.GetDataById(nId);
		if (compoundType == null)
		{
			return;
		}
		Transform nameTrans = trans.Find("Name");
		if (nameTrans != null)
		{
			UIManager.SetLabel(nameTrans.GetComponent<UILabel>(), compoundType.Name);
		}
		UIButton button = trans.GetComponent<UIButton>();
		if (button != null)
		{
			// Clears the handlers stored on the button so only the UIEventListener click reaches
			// OnRuneComposeParentBtnClick.
			button.onClick.Clear();
			UIEventListener.Get(button.gameObject).onClick = OnRuneComposeParentBtnClick;
		}
	}

	/// <summary>
	/// The list's first child is the template entry: a new group overwrites it and an existing
	/// group clones it, so every child list must keep at least one child. A recipe missing from
	/// Tab_RuneAttr or Tab_CommonItem is skipped.
	/// </summary>
	private void ResetRuneComposeItem(Transform list, Tab_ItemCompoundBase data, bool bNew)
	{
		if (data == null)
		{
			return;
		}
		Tab_RuneAttr runeAttr = DataInstance<Tab_RuneAttr>.Instance.GetDataById(data.CompoundID);
		if (runeAttr == null)
		{
			return;
		}
		Tab_CommonItem runeItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(runeAttr.ID);
		if (runeItem == null)
		{
			return;
		}
		GameObject itemObject = null;
		if (bNew)
		{
			itemObject = list.GetChild(0).gameObject;
		}
		else
		{
			itemObject = UnityEngine.Object.Instantiate<GameObject>(list.GetChild(0).gameObject, list);
		}
		// The name carries the recipe ID that OnRuneComposeItemBtnClick reads back.
		itemObject.name = data.ID.ToString();
		bool isUnlocked = true;
		MissionManager missionManager = GameManager.gameManager.MissionManager;
		int highestPassedTower = missionManager.Missions.GetMissionDataById(EMissionDataId.EMDID_GameScenePassHighestID);
		// Same rule as IsComposeUnLock but without a tip: a negative UnLockTowerId is always open,
		// otherwise the highest passed tower must reach it, e.g. a requirement of 12 is met at 12
		// or above.
		isUnlocked = ((runeAttr.UnLockTowerId < 0) || (highestPassedTower >= runeAttr.UnLockTowerId));
		// The Active and Lock children are shown opposite to each other; both carry the rune name,
		// and Lock also shows the required tower.
		Transform stateTrans = itemObject.transform.Find("Active");
		if (stateTrans != null)
		{
			stateTrans.gameObject.SetActive(isUnlocked);
			Transform nameTrans = stateTrans.Find("Name");
			if (nameTrans != null)
			{
				UIManager.SetLabel(nameTrans.GetComponent<UILabel>(), runeItem.Name);
			}
		}
		stateTrans = itemObject.transform.Find("Lock");
		if (stateTrans != null)
		{
			stateTrans.gameObject.SetActive(!isUnlocked);
			Transform labelTrans = stateTrans.Find("Name");
			if (labelTrans != null)
			{
				UIManager.SetLabel(labelTrans.GetComponent<UILabel>(), runeItem.Name);
			}
			labelTrans = stateTrans.Find("Desc");
			if (labelTrans != null)
			{
				UIManager.SetLabel(labelTrans.GetComponent<UILabel>(), GetTowerName(runeAttr.UnLockTowerId));
			}
		}
		UIButton button = itemObject.GetComponent<UIButton>();
		if (button != null)
		{
			button.onClick.Clear();
			UIEventListener.Get(button.gameObject).onClick = OnRuneComposeItemBtnClick;
		}
	}

	/// <summary>
	/// Returns the sibling index of go, or 0 when no child matches.
	/// </summary>
	private int SetAllParentChildFalse(GameObject go)
	{
		int result = 0;
		for (int i = 0; i < RuneComposeList.transform.childCount; i++)
		{
			Transform child = RuneComposeList.transform.GetChild(i);
			if (child != null)
			{
				SetComposeParentActive(child, false);
				if (child.gameObject == go)
				{
					result = i;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// The header's button is disabled while its group is open, marking the expanded group.
	/// </summary>
	private void SetComposeParentActive(Transform trans, bool bActive)
	{
		UIButton button = trans.GetComponent<UIButton>();
		if (button != null)
		{
			button.isEnabled = !bActive;
		}
		Transform childList = trans.Find("ChildList");
		if (childList != null)
		{
			childList.gameObject.SetActive(bActive);
			if (bActive)
			{
				// The grid is repositioned only when opening, since a hidden list needs no layout.
				UIGrid grid = childList.GetComponent<UIGrid>();
				if (grid != null)
				{
					grid.Reposition();
				}
			}
		}
	}

	/// <summary>
	/// Returns true when there is no tower requirement or the highest passed tower reaches it;
	/// otherwise shows tip 4905 with the tower name and returns false, so callers get the message
	/// as a side effect. A missing Tab_RuneAttr row counts as locked with no tip.
	/// </summary>
	private bool IsComposeUnLock(int nId)
	{
		Tab_RuneAttr runeAttr = DataInstance<Tab_RuneAttr>.Instance.GetDataById(nId);
		if (runeAttr == null)
		{
			return false;
		}
		if (runeAttr.UnLockTowerId < 0)
		{
			return true;
		}
		MissionManager missionManager = GameManager.gameManager.MissionManager;
		int highestPassedTower = missionManager.Missions.GetMissionDataById(EMissionDataId.EMDID_GameScenePassHighestID);
		if (highestPassedTower >= runeAttr.UnLockTowerId)
		{
			return true;
		}
		MessageTipManager.ShowTips(4905, GetTowerName(runeAttr.UnLockTowerId));
		return false;
	}

	/// <summary>
	/// Joins the tower's TowerName and Name; returns an empty string when the ID has no row.
	/// </summary>
	private string GetTowerName(int nId)
	{
		Tab_CopySceneTower tower = DataInstance<Tab_CopySceneTower>.Instance.GetDataById(nId);
		if (tower != null)
		{
			return tower.TowerName + tower.Name;
		}
		return "";
	}

	/// <summary>
	/// Redraws the detail area from CurId. With no selection each slot switches to its Lock state
	/// and the button and attribute labels are hidden. With a selection the slots are shown first,
	/// so if the recipe row is missing they stay visible with their previous contents.
	/// </summary>
	private void InitComposePanel()
	{
		if (CurId < 0)
		{
			TargetItemCtrl.rootObj.SetActive(false);
			SetItemCtrlActive(GoldItemCtrl.rootTransform.parent, false);
			for (int i = 0; i < ComposeItemCtrl.Length; i++)
			{
				SetItemCtrlActive(ComposeItemCtrl[i].rootTransform.parent, false);
			}
			ComposeBtn.gameObject.SetActive(false);
			UIManager.SetLabel(RateLabel, StrDictionary.GetClientDictionaryString("#{1663010}"));
			for (int j = 0; j < RuneAttr.Length; j++)
			{
				RuneAttr[j].gameObject.SetActive(false);
			}
		}
		else
		{
			TargetItemCtrl.rootObj.SetActive(true);
			SetItemCtrlActive(GoldItemCtrl.rootTransform.parent, true);
			for (int k = 0; k < ComposeItemCtrl.Length; k++)
			{
				SetItemCtrlActive(ComposeItemCtrl[k].rootTransform.parent, true);
			}
			ComposeBtn.gameObject.SetActive(true);
			Tab_ItemCompoundBase compound = DataInstance<Tab_ItemCompoundBase>.Instance.GetDataById(CurId);
			if (compound == null)
			{
				return;
			}
			// Each slot's existing CItem is reused when present; CleanUp clears it before the new
			// ID is set, and ChangeItem pushes it to the widget.
			CItem cItem = TargetItemCtrl.Item;
			if (cItem == null)
			{
				cItem = new CItem();
			}
			cItem.CleanUp();
			cItem.ItemId = compound.CompoundID;
			TargetItemCtrl.ChangeItem(cItem);
			TargetItemCtrl.SetShowGetWay(false);
			cItem = GoldItemCtrl.Item;
			if (cItem == null)
			{
				cItem = new CItem();
			}
			cItem.CleanUp();
			cItem.ItemId = 160000023;
			GoldItemCtrl.ChangeItem(cItem);
			// canCompose turns false if the player lacks gold or any rune. It then disables the combine
			// button while the panel is still shown.
			bool canCompose = true;
			string countText = "";
			// Owned money of the recipe's CostType; when short, the owned figure is coloured, e.g.
			// 80 owned of 100 shows a coloured "80" then "/100".
			long moneyByType = GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(compound.CostType);
			if (moneyByType < compound.CostValue)
			{
				countText = ChatTool.SetTextColor(ColorManager.UINeedGoldColor[1], moneyByType.ToString());
				canCompose = false;
			}
			else
			{
				countText = moneyByType.ToString();
			}
			GoldItemCtrl.SetCountLabel(countText + "/" + compound.CostValue);
			int totalExp = 0;
			// Fills at most two slots, stopping early when the recipe lists fewer requirements;
			// unfilled slots keep their previous item.
			for (int l = 0; l < ComposeItemCtrl.Length; l++)
			{
				if (l >= compound.RequireIDList.Count)
				{
					break;
				}
				int requireId = compound.RequireIDList[l];
				cItem = ComposeItemCtrl[l].Item;
				if (cItem == null)
				{
					cItem = new CItem();
				}
				cItem.CleanUp();
				cItem.ItemId = compound.RequireIDList[l];
				ComposeItemCtrl[l].ChangeItem(cItem);
				// The predicted level comes from the summed compose experience of the
				// highest-level owned rune for each required ID; an ID with none owned adds
				// nothing and its name shows lv.1.
				SMDRuneDataUnit highestLevelRuneUnit = RuneData.GetHighestLevelRuneUnit(requireId);
				if (highestLevelRuneUnit != null)
				{
					totalExp += RuneData.GetRuneComposeExp(highestLevelRuneUnit);
				}
				int runeCountById = RuneData.GetRuneCountById(requireId);
				if (runeCountById < compound.RequireNumList[l])
				{
					countText = ChatTool.SetTextColor(ColorManager.UINeedGoldColor[1], runeCountById.ToString());
					canCompose = false;
				}
				else
				{
					countText = runeCountById.ToString();
				}
				ComposeItemCtrl[l].SetCountLabel(countText + "/" + compound.RequireNumList[l]);
				Transform nameTrans = ComposeItemCtrl[l].rootTransform.Find("Name");
				if (nameTrans != null)
				{
					UILabel nameLabel = nameTrans.GetComponent<UILabel>();
					UIManager.SetLabel(nameLabel, cItem.GetName() + " lv." + ((highestLevelRuneUnit == null) ? 1 : highestLevelRuneUnit.Level));
					UIManager.SetLabelColorByQuality(nameLabel, cItem.GetQuality());
				}
			}
			// E.g. if the two required runes give 30 and 50, the level is looked up for the target
			// with 80 experience.
			int runeLevelByExp = RuneData.GetRuneLevelByExp(compound.CompoundID, totalExp);
			Tab_CommonItem targetItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(compound.CompoundID);
			if (targetItem != null)
			{
				UIManager.SetLabel(TargetName, targetItem.Name + " lv." + runeLevelByExp);
				UIManager.SetLabelColorByQuality(TargetName, targetItem.Quality);
			}
			Tab_RuneAttr runeAttr = DataInstance<Tab_RuneAttr>.Instance.GetDataById(compound.CompoundID);
			if (runeAttr != null)
			{
				// Only as many attributes as there are labels are shown; a negative attribute ID
				// hides its label.
				for (int m = 0; m < runeAttr.AttrIDList.Count; m++)
				{
					if (m >= RuneAttr.Length)
					{
						break;
					}
					if (runeAttr.AttrIDList[m] < 0)
					{
						RuneAttr[m].gameObject.SetActive(false);
						continue;
					}
					RuneAttr[m].gameObject.SetActive(true);
					UIManager.SetLabel(RuneAttr[m], StrDictionary.GetClientDictionaryString("#{" + runeAttr.AttrIDList[m] + "}"));
					Transform valueTrans = RuneAttr[m].transform.Find("Value");
					if (valueTrans != null)
					{
						// The value grows linearly with the predicted level: base plus increment
						// times (level - 1), e.g. base 10, increment 2, level 3 gives 14.
						string attrValueStringIncOrDel = UIManager.GetAttrValueStringIncOrDel(runeAttr.AttrValueList[m] + runeAttr.AttrValueIncList[m] * (runeLevelByExp - 1), (EPropertyType)runeAttr.AttrIDList[m]);
						UIManager.SetLabel(valueTrans.GetComponent<UILabel>(), attrValueStringIncOrDel);
					}
				}
			}
			// Rate is divided by 100 for display, e.g. 5000 shows as 50.
			UIManager.SetLabel(RateLabel, StrDictionary.GetClientDictionaryString("#{1667063}") + compound.Rate / 100 + " % ");
			ComposeBtn.isEnabled = canCompose;
		}
	}

	/// <summary>
	/// trans is the parent of an item control's root; true shows its Active child and hides Lock,
	/// false does the reverse.
	/// </summary>
	private void SetItemCtrlActive(Transform trans, bool bActive)
	{
		Transform stateTrans = trans.Find("Active");
		if (stateTrans != null)
		{
			stateTrans.gameObject.SetActive(bActive);
		}
		stateTrans = trans.Find("Lock");
		if (stateTrans != null)
		{
			stateTrans.gameObject.SetActive(!bActive);
		}
	}

	/// <summary>
	/// HandleOnDisable runs first so the bag, mission and compose handlers are removed before the
	/// widget fields are cleared; Effect is not cleared and is hidden there.
	/// </summary>
	public override void Dispose()
	{
		HandleOnDisable(rootObj.name);
		RuneComposeItemPrefab = null;
		RuneComposeList = null;
		ScrollView = null;
		RuneComposeDesc = null;
		TargetItemCtrl = null;
		GoldItemCtrl = null;
		ComposeItemCtrl[0] = null;
		ComposeItemCtrl[1] = null;
		TargetName = null;
		RuneAttr[0] = null;
		RuneAttr[1] = null;
		RateLabel = null;
		ComposeBtn = null;
		EffectParent = null;
		EffectPrefab = null;
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.CommonUIState_OnEnable, HandleOnEnable);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.CommonUIState_OnDisable, HandleOnDisable);
	}
}
