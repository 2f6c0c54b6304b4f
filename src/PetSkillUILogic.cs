/*
 * Drives a pet-mount skill screen. The right side is a paged, horizontally centered list of skill
 * units built from every mount's battle skill list. The left side shows the details and upgrade
 * cost of the selected skill. Each unit GameObject is named after its skill id, and the click,
 * unlock-effect and level-up handlers get the id back by parsing that name. Awake binds the
 * widgets and then runs OnEnable, which builds the list, plays effects for newly unlocked skills,
 * picks a selection and subscribes to events; Dispose undoes the listeners. Skill levels map to
 * table rows by offset, so a skill with base id X at level N reads row X+N.
 */
using UnityEngine;
using System.Collections.Generic;
using ixlavo.hotfix;
using Shark;
using Games.Pet;
using Games.GlobeDefine;
using Games.Item;

public class PetSkillUILogic : ComponentBase
{
	/// <summary>
	/// Detail panel shown when the selected skill's level is zero or higher; LockPanel below is
	/// shown when the level is negative.
	/// </summary>
	private GameObject ActivePanel;
	private GameObject LockPanel;
	private GameObject SkillListPrefab;
	private Transform PetSkillList;
	
	/// <summary>
	/// Label showing the unlocked and total skill counts as "unlocked/total".
	/// </summary>
	private UILabel UnLockCount;
	
	/// <summary>
	/// Item slot that shows the material needed to raise the selected skill.
	/// </summary>
	private UIItemCtrl LearnItem;
	private UIButton LearnBtn;
	
	/// <summary>
	/// Centers one page of PetSkillList at a time; its onCenter callback refreshes the arrow
	/// buttons through UpdateBtn.
	/// </summary>
	private UICenterOnChild CenterOnChild;
	private UIScrollView ScrollView;
	/// <summary>
	/// Clip panel of the scroll view; UpdateUnLockEffect moves its clipOffset and localPosition
	/// together to jump to a page.
	/// </summary>
	private UIPanel Panel;
	
	private GameObject UnLockEffectPrefab;
	private GameObject LevelUpEffectPrefab;
	
	private GameObject LeftBtn;
	private GameObject RightBtn;
	
	private GameObject MaxLevel;
	private GameObject LevelUp;
	
	private GameObject LevelUpRedPoint;
	
	/// <summary>
	/// Skill id of the selected unit, or -1 before anything is selected; UpdateItem and
	/// UpdateLeftPanel do nothing while it is negative.
	/// </summary>
	private int CurSelectId;
	
	/// <summary>
	/// Pool of unlock effect instances, reused in order on each UpdateUnLockEffect call and grown
	/// when more unlocked units are found.
	/// </summary>
	private List<GameObject> UnLockEffect;
	
	/// <summary>
	/// Single level-up effect, created on the first level-up and reparented to each later upgraded
	/// unit.
	/// </summary>
	private GameObject LevelUpEffect;
	
	/// <summary>
	/// Inspector-filled lists; InitBind and Dispose read them by fixed slot index (objects 0 to 16,
	/// buttons 0 to 3).
	/// </summary>
	private AttributeList m_attrlist;
	
	/// <summary>
	/// Read through the global game manager on every access, so it always reflects the current
	/// player data.
	/// </summary>
	private PetData PetData
	{
		get
		{
			return GameManager.gameManager.PlayerDataPool.PetData;
		}
	}
	
	/// <summary>
	/// Fields are cleared before InitBind fills them, and the onCenter hook can only be set once
	/// CenterOnChild is bound. Calling OnEnable at the end builds the list and registers the event
	/// listeners as soon as the component is created.
	/// </summary>
	public override void Awake ()
	{
		ActivePanel = null;
		LockPanel = null;
		SkillListPrefab = null;
		PetSkillList = null;
		
		UnLockCount = null;
		LearnItem = null;
		LearnBtn = null;
		
		CenterOnChild = null;
		ScrollView = null;
		Panel = null;
		
		UnLockEffectPrefab = null;
		LevelUpEffectPrefab = null;
		
		CurSelectId = -1;
		
		UnLockEffect = new List<GameObject>();
		LevelUpEffect = null;
		
		InitBind();
		
		CenterOnChild.onCenter = UpdateBtn;
		
		OnEnable();
	}
	
	/// <summary>
	/// Buttons 0 to 3 are the close, left, right and learn buttons from InitBind, and object slot 5
	/// holds the learn item's button. OnDisable must run before UnLockEffect is set to null,
	/// because it loops over that list to hide the effects.
	/// </summary>
	public override void Dispose ()
	{
		for(int i = 0; i < 4; i++)
		{
			ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(m_attrlist.m_lstUIButton[i]);
		}
		ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(m_attrlist.m_lstGameObj[5].GetComponent<UIButton>());
		
		OnDisable();
	
		ActivePanel = null;
		LockPanel = null;
		SkillListPrefab = null;
		PetSkillList = null;
		
		UnLockCount = null;
		LearnItem = null;
		LearnBtn = null;
		
		CenterOnChild = null;
		ScrollView = null;
		Panel = null;
		
		UnLockEffectPrefab = null;
		LevelUpEffectPrefab = null;
		
		LeftBtn = null;
		RightBtn = null;
		
		MaxLevel = null;
		LevelUp = null;
		
		LevelUpRedPoint = null;
		
		UnLockEffect = null;
		LevelUpEffect = null;
		
		m_attrlist = null;
	}
	
	/// <summary>
	/// Init runs first so that UpdateUnLockEffect walks freshly built and named units. The two
	/// subscriptions are paired with the unsubscriptions in OnDisable.
	/// </summary>
	private void OnEnable()
	{
		Init();
		UpdateUnLockEffect();
		CEventManager.Instance.RegisterEvent<int>(EEventType.PetSkillLevelUp, OnLevelUp);
		CEventManager.Instance.RegisterEvent(EEventType.UpdateItemList, UpdateItem);
	}
	
	private void OnDisable()
	{
		CEventManager.Instance.UnRegisterEvent<int>(EEventType.PetSkillLevelUp, OnLevelUp);
		CEventManager.Instance.UnRegisterEvent(EEventType.UpdateItemList, UpdateItem);
		if(LevelUpEffect != null)
		{
			LevelUpEffect.SetActive(false);
		}
		for(int i = 0; i < UnLockEffect.Count; i++)
		{
			UnLockEffect[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// Each slot index is fixed by the order of entries in the prefab's AttributeList, so moving an
	/// entry there breaks the matching field here. The learn item's button is wired to the item
	/// control's own click handler, separately from the four panel buttons.
	/// </summary>
	private void InitBind()
	{
		m_attrlist = rootTransform.GetComponent<AttributeList>();
		
		ActivePanel = m_attrlist.m_lstGameObj[0];
		LockPanel = m_attrlist.m_lstGameObj[1];
		SkillListPrefab = m_attrlist.m_lstGameObj[2];
		PetSkillList = m_attrlist.m_lstGameObj[3].transform;
		
		UnLockCount = m_attrlist.m_lstGameObj[4].GetComponent<UILabel>();
		
		LearnItem = CheckAndAddComp<UIItemCtrl>(m_attrlist.m_lstGameObj[5], true, null);
		LearnItem.rootTransform.GetComponent<UIButton>().onClick.Add(new EventDelegate(LearnItem.BtnOnClick));
		LearnBtn = m_attrlist.m_lstGameObj[6].GetComponent<UIButton>();
		
		CenterOnChild = m_attrlist.m_lstGameObj[7].GetComponent<UICenterOnChild>();
		ScrollView = m_attrlist.m_lstGameObj[8].GetComponent<UIScrollView>();
		Panel = m_attrlist.m_lstGameObj[9].GetComponent<UIPanel>();
		
		UnLockEffectPrefab = m_attrlist.m_lstGameObj[10];
		LevelUpEffectPrefab = m_attrlist.m_lstGameObj[11];
		
		LeftBtn = m_attrlist.m_lstGameObj[12];
		RightBtn = m_attrlist.m_lstGameObj[13];
		
		MaxLevel = m_attrlist.m_lstGameObj[14];
		LevelUp = m_attrlist.m_lstGameObj[15];
		
		LevelUpRedPoint = m_attrlist.m_lstGameObj[16];
		
		m_attrlist.m_lstUIButton[0].onClick.Add(new EventDelegate(OnCloseBtnClick));
		m_attrlist.m_lstUIButton[1].onClick.Add(new EventDelegate(OnLeftBtnClick));
		m_attrlist.m_lstUIButton[2].onClick.Add(new EventDelegate(OnRightBtnClick));
		m_attrlist.m_lstUIButton[3].onClick.Add(new EventDelegate(OnLearnSkillBtnClick));
	}
	
	/// <summary>
	/// Registered on each unit's "Button" child, whose name is not numeric, so the id comes from
	/// the parent unit's name. When UpdateUnLockEffect passes a unit directly, its own name parses.
	/// If neither name parses, the click is ignored. All marks are cleared before the new unit is
	/// marked, which also re-enables the previously disabled button.
	/// </summary>
	public void OnSkillUnitBtnClick(GameObject go)
	{
		int nSkillId = -1;
		Transform unit = go.transform;
		if(int.TryParse(go.name, out nSkillId) == false)
		{
			if(int.TryParse(go.transform.parent.name, out nSkillId) == false)
			{
				return;
			}
			unit = go.transform.parent;
		}
		
		ClearAllBtnSelect();
		SetSelect(unit, true);
		
		CurSelectId = nSkillId;
		
		UpdateLeftPanel();
		UpdateItem();
	}
	
	/// <summary>
	/// Plays the click sound and hides the root only after the shared close animation finishes and
	/// calls ClosePanel.
	/// </summary>
	public void OnCloseBtnClick()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
		UIAnimationUtil.CommonCloseUI(rootObj, ClosePanel);
	}
	
	private void ClosePanel()
	{
		rootObj.SetActive(false);
	}
	
	/// <summary>
	/// Only sends the request to the server; the panel changes later, when a PetSkillLevelUp event
	/// reaches OnLevelUp.
	/// </summary>
	public void OnLearnSkillBtnClick()
	{
		if(PetData.CanLearnSkill(CurSelectId) == false)
		{
			return;
		}
		Shark.GC_DispatchEventList.CG_LearnPetMountSkill_Ask msg = new Shark.GC_DispatchEventList.CG_LearnPetMountSkill_Ask();
		msg.SkillId = CurSelectId;
		NetworkSystem.Instance.SendMessage(msg);
	}
	
	/// <summary>
	/// prev holds the page visited in the previous iteration, so when the centered page matches,
	/// prev is its left neighbour. On the first page nothing happens.
	/// </summary>
	public void OnLeftBtnClick()
	{
		GameObject curObj = CenterOnChild.centeredObject;
		GameObject prev = null;
		for(int i = 0; i < PetSkillList.childCount; i++)
		{
			GameObject go = PetSkillList.GetChild(i).gameObject;
			if(go == curObj)
			{
				if(i <= 0)
				{
					return;
				}
				if(prev != null)
				{
					CenterOnChild.CenterOn(prev.transform);
				}
			}
			prev = go;
		}
	}
	
	/// <summary>
	/// Centers the page after the centered one and stops at the last page.
	/// </summary>
	public void OnRightBtnClick()
	{
		GameObject curObj = CenterOnChild.centeredObject;
		for(int i = 0; i < PetSkillList.childCount; i++)
		{
			GameObject go = PetSkillList.GetChild(i).gameObject;
			if(go == curObj)
			{
				if(i >= PetSkillList.childCount - 1)
				{
					return;
				}
				CenterOnChild.CenterOn(PetSkillList.GetChild(i+1));
			}
		}
	}
	
	/// <summary>
	/// Pages are direct children of PetSkillList and units are their children, so both levels are
	/// walked.
	/// </summary>
	private void ClearAllBtnSelect()
	{
		for(int i = 0; i < PetSkillList.childCount; i++)
		{
			Transform tf = this.PetSkillList.GetChild(i);
			for(int j = 0; j < tf.childCount; j++)
			{
				SetSelect(tf.GetChild(j), false);
			}
		}
	}
	
	/// <summary>
	/// A selected unit shows its "Select" child and disables its button, so it can't be clicked
	/// again until another unit is chosen. Missing children are skipped.
	/// </summary>
	private void SetSelect(Transform t, bool bActive)
	{
		Transform trans = t.Find("Select");
		if(trans != null)
		{
			trans.gameObject.SetActive(bActive);
		}
		
		trans = t.Find("Button");
		if(trans != null)
		{
			UIButton btn = trans.GetComponent<UIButton>();
			if(btn != null)
			{
				btn.isEnabled = !bActive;
			}
		}
	}
	
	private void Init()
	{
		InitRightPanel();
	}
	
	/// <summary>
	/// Lays skills out in pages of six units, in table order of each mount row's BattleSkillList.
	/// Negative ids and ids without a Tab_PetBattleSkill row are skipped and not counted. Existing
	/// pages and units are reused, so rebuilding on every OnEnable only instantiates what is
	/// missing. Example: 14 valid skills fill pages 0 and 1 with six units each and page 2 with
	/// two.
	/// </summary>
	private void InitRightPanel()
	{
		// 总共，如果没法激活的显示锁定状态
		int nPageCount = 0;
		int nTotalCount = 0;
		int nCurCount = 0;
		Transform curTf = null;
		// 获取坐骑
		foreach(KeyValuePair<int, Tab_PetMount> pair in DataInstance<Tab_PetMount>.Instance.GetData())
		{
			for(int i = 0; i < pair.Value.BattleSkillList.Count; i++)
			{
				int nSkillId = pair.Value.BattleSkillList[i];
				if(nSkillId < 0)
				{
					continue;
				}
				
				Tab_PetBattleSkill skill = DataInstance<Tab_PetBattleSkill>.Instance.GetDataById(nSkillId);
				if(skill == null)
				{
					continue;
				}
				
				nTotalCount ++;
				
				// A null curTf means a new page is needed: the existing child at nPageCount is
				// reused, otherwise SkillListPrefab is cloned.
				if(curTf == null)
				{
					if(nPageCount < this.PetSkillList.childCount)
					{
						curTf = PetSkillList.GetChild(nPageCount);
					}
					else
					{
						curTf = Object.Instantiate<GameObject>(SkillListPrefab, PetSkillList).transform;
					}
				}
				
				AddSkillToList(curTf, skill, pair.Value, nCurCount);
				nCurCount++;
				
				// A full page has its grid repositioned right away; the last, partial page is only
				// covered by the outer grid reposition below.
				if(nCurCount >= 6)
				{
					curTf.GetComponent<UIGrid>().Reposition();
					curTf = null;
					
					nPageCount++;
					nCurCount = 0;
				}
			}
		}
		
		if(curTf != null)
		{
			// Leftover units on the last partial page are hidden only when fewer than three were
			// filled; in the 14-skill example, units from index 2 onward on page 2 are
			// deactivated.
			if(nCurCount < 3)
			{
				for(int i = nCurCount; i < curTf.childCount; i++)
				{
					curTf.GetChild(i).gameObject.SetActive(false);
				}
			}
		}
		
		PetSkillList.GetComponent<UIGrid>().Reposition();
		
		
		// The unlocked count is drawn in ItemQualityColor[5] when PetData reports a negative
		// value.
		int nUnLockCount = PetData.GetSkillCount();
		
		string str = null;
		if(nUnLockCount < 0)
		{
			str = ChatTool.SetTextColor(ColorManager.ItemQualityColor[5], nUnLockCount + "/" + nTotalCount);
		}
		else
		{
			str = ChatTool.SetTextColor(ColorManager.UITextColor[0], nUnLockCount.ToString() + "/" + nTotalCount);
		}
		UIManager.SetLabel(UnLockCount, str);
	}
	
	/// <summary>
	/// Reuses the unit at nIndex or clones the page's first child, so every page prefab needs at
	/// least one unit. The click, effect and level-up handlers all rely on the unit being renamed
	/// to the skill id.
	/// </summary>
	private void AddSkillToList(Transform t, Tab_PetBattleSkill vPetBattleSkill, Tab_PetMount vPetMount, int nIndex)
	{
		GameObject go = null;
		if(nIndex < t.childCount)
		{
			go = t.GetChild(nIndex).gameObject;
		}
		else
		{
			go = Object.Instantiate<GameObject>(t.GetChild(0).gameObject, t);
		}
		
		go.name = vPetBattleSkill.Id.ToString();
		ResetSkillUnit(go.transform, vPetBattleSkill, vPetMount);
	}
	
	/// <summary>
	/// A level below zero counts as locked, above zero as unlocked, and exactly zero as neither.
	/// The icon is grayed only at zero, while the lock marker, the colored mount name and the
	/// locked UnLockStep text follow the negative case. Any existing onClick on the button is
	/// cleared, and clicks go through UIEventListener to OnSkillUnitBtnClick.
	/// </summary>
	private void ResetSkillUnit(Transform trans, Tab_PetBattleSkill vPetBattleSkill, Tab_PetMount vPetMount)
	{
		// 判断激活状况
		if(vPetMount == null)
		{
			return;
		}
		
		if(vPetBattleSkill == null)
		{
			return;
		}
		
		bool bLock = false;
		bool bUnLock = false;
		
		int nSkillLevel = this.PetData.GetPetSkillLevel(vPetBattleSkill.Id);
		if(nSkillLevel < 0)
		{
			bLock = true;
		}
		else if(nSkillLevel > 0)
		{
			bUnLock = true;
		}
		
		// Icon and name come from the passive row for the current level, or from level 1 when the
		// skill is not learned.
		Tab_PassiveSkillBase passive = GetPassiveSkillDataByPetSkillId(vPetBattleSkill.Id);
		// Icon
		Transform trsTemp = trans.Find("Icon");
		if(trsTemp != null)
		{
			GrayUISprite icon = trsTemp.GetComponent<GrayUISprite>();
			if(icon != null)
			{
				UIManager.SetSprite(icon, passive.Icon, null);
				if(!bLock && !bUnLock)
				{
					icon.SetGray();
				}
				else
				{
					icon.ClearGray();
				}
			}
		}
		
		// Name
		trsTemp = trans.Find("Name");
		if(trsTemp != null)
		{
			UIManager.SetLabel(trsTemp.GetComponent<UILabel>(), passive.Name);
		}
		
		// PetName
		trsTemp = trans.Find("PetName");
		if(trsTemp != null)
		{
			UILabel lb = trsTemp.GetComponent<UILabel>();
			UIManager.SetLabel(lb, vPetMount.Name);
			if(bLock)
			{
				UIManager.SetLabelColor(lb, ColorManager.ItemQualityColor[5]);
			}
			else
			{
				UIManager.SetLabelColor(lb, ColorManager.UITextColor[0]);
			}
		}
		
		trsTemp = trans.Find("UnLockStep");
		if(trsTemp != null)
		{
			UILabel lb = trsTemp.GetComponent<UILabel>();
			if(bLock)
			{
				UIManager.SetLabelColor(lb, ColorManager.ItemQualityColor[5]);
			}
			else
			{
				UIManager.SetLabelColor(lb, ColorManager.UITextColor[0]);
			}
		}
		
		// Lock
		trsTemp = trans.Find("Lock");
		if(trsTemp != null)
		{
			trsTemp.gameObject.SetActive(bLock);
		}
		SetSelect(trsTemp, false);
		
		// Button
		trsTemp = trans.Find("Button");
		if(trsTemp != null)
		{
			UIButton btn = trsTemp.GetComponent<UIButton>();
			if(btn != null)
			{
				btn.onClick.Clear();
				UIEventListener.Get(trsTemp.gameObject).onClick = OnSkillUnitBtnClick;
			}
		}
		
		// UnLockCount
		trsTemp = trans.Find("UnLockStep");
		if(trsTemp != null)
		{
			UILabel lb = trsTemp.GetComponent<UILabel>();
			if(bLock)
			{
				UIManager.SetLabel(lb, StrDictionary.GetSimpleString(1662345));
			}
			else
			{
				UIManager.SetLabel(lb, StrDictionary.GetSimpleString(1662346));
			}
			
			if(bLock)
			{
				UIManager.SetLabelColor(lb, ColorManager.UINeedGoldColor[1]);
			}
			else
			{
				UIManager.SetLabelColor(lb, ColorManager.UITextColor[0]);
			}
		}
		
		// 红点
		UpdateRedPoint(trans, vPetBattleSkill.Id);
	}
	
	/// <summary>
	/// Levels are consecutive rows after the base id: level N uses row nId+N, and a level of 0 or
	/// below previews row nId+1. Example: base 100 at level 3 reads row 103, and at level 0 or -1
	/// it reads row 101. Returns null if either the battle or the passive lookup misses.
	/// </summary>
	private Tab_PassiveSkillBase GetPassiveSkillDataByPetSkillId(int nId)
	{
		Tab_PassiveSkillBase ret = null;
		
		int nLevel = PetData.GetPetSkillLevel(nId);
		if(nLevel <= 0)
		{
			Tab_PetBattleSkill battle = DataInstance<Tab_PetBattleSkill>.Instance.GetDataById(nId + 1);
			if(battle != null)
			{
				ret = DataInstance<Tab_PassiveSkillBase>.Instance.GetDataById(battle.PassiveSkillId);
			}
		}
		else
		{
			Tab_PetBattleSkill battle = DataInstance<Tab_PetBattleSkill>.Instance.GetDataById(nId + nLevel);
			if(battle != null)
			{
				ret = DataInstance<Tab_PassiveSkillBase>.Instance.GetDataById(battle.PassiveSkillId);
			}
		}
		
		return ret;
	}
	
	/// <summary>
	/// Every unit whose id is in PetData.UnLockSkillList gets an unlock effect, taken from the pool
	/// in order or newly created. The first such unit becomes the scroll target and triggers a
	/// sound. If no unit was unlocked, the first learnable unit is the target. If there is still
	/// none and nothing is selected, the first unit of the first page is used. The target is then
	/// selected as if clicked.
	/// </summary>
	private void UpdateUnLockEffect()
	{
		GameObject unlock = null;
		GameObject nextUnLock = null;
		bool bPlaySound = false;
		int nCount = 0;
		for(int i = 0; i < PetSkillList.childCount; i++)
		{
			Transform tf = PetSkillList.GetChild(i);
			for(int j = 0; j < tf.childCount; j++)
			{
				Transform trans = tf.GetChild(j);
				int nSkillId = -1;
				if(int.TryParse(trans.name, out nSkillId) == false)
				{
					continue;
				}
				
				if(nextUnLock == null && PetData.CanLearnSkill(nSkillId))
				{
					nextUnLock = trans.gameObject;
				}
				
				if(PetData.UnLockSkillList.Contains(nSkillId))
				{
					GameObject effect = null;
					if(nCount < UnLockEffect.Count)
					{
						effect = UnLockEffect[nCount];
						UITool.SetParent(effect.transform, trans.Find("Icon"));
					}
					else
					{
						effect = Object.Instantiate<GameObject>(UnLockEffectPrefab, trans.Find("Icon"));
						UnLockEffect.Add(effect);
					}
					// Turning the effect off and on restarts it, even when a pooled instance was
					// already active.
					effect.SetActive(false);
					effect.SetActive(true);
					
					nCount++;
					
					if(unlock == null)
					{
						unlock = trans.gameObject;
						bPlaySound = true;
					}
				}
			}
		}
		// The unlock list is consumed here, so each unlock plays its effect once.
		PetData.UnLockSkillList.Clear();
		
		if(unlock == null)
		{
			unlock = nextUnLock;
		}
		
		if(unlock != null)
		{
			// The target page's x position is applied both as the clip offset and as the negated
			// panel position, scrolling the panel so that page is in view; NGUI scroll panels keep
			// these two values in step.
			float fOff = unlock.transform.parent.localPosition.x;
			Panel.clipOffset = new Vector2(fOff, 0);
			Vector3 pos = Panel.transform.localPosition;
			pos.x = -fOff;
			Panel.transform.localPosition = pos;
			
			if(bPlaySound)
			{
				// 有激活的特效则播放音效
				for(int i = 0; i < UnLockEffect.Count; i++)
				{
					// Effects left on units outside the visible clip region after the scroll are
					// hidden.
					if(IsInRange(UnLockEffect[i].transform) == false)
					{
						UnLockEffect[i].SetActive(false);
					}
				}
				PetData.UnLockSkillList.Clear();
				GameManager.gameManager.SoundManager.PlaySoundEffect(21008, 1f);
			}
		}
		
		// The default pick assumes at least one page holding at least one unit.
		if(unlock == null && CurSelectId < 0)
		{
			// 默认激活第一个
			unlock = this.PetSkillList.GetChild(0).GetChild(0).gameObject;
		}
		
		if(unlock != null)
		{
			OnSkillUnitBtnClick(unlock);
		}
		UpdateBtn(unlock);
	}
	
	/// <summary>
	/// Converts the effect's world position into panel space, removes the horizontal clip offset,
	/// and tests the result against half the base clip width (z) and height (w) around the origin.
	/// Example: with an 800 by 400 region, a point at x=350, y=-100 is in range, but x=420 is not.
	/// </summary>
	private bool IsInRange(Transform t)
	{
		Vector3 pos = Panel.transform.InverseTransformPoint(t.position);
		pos.x += -Panel.clipOffset.x;
		
		return pos.x > -Panel.baseClipRegion.z / 2f 
			&& pos.x < Panel.baseClipRegion.z / 2f 
			&& pos.y > -Panel.baseClipRegion.w / 2f 
			&& pos.y < Panel.baseClipRegion.w / 2f;
	}
	
	/// <summary>
	/// Also runs on every UpdateItemList event, so the owned count follows the backpack. A negative
	/// level is treated as 0; cost comes from row CurSelectId+level and the max check looks one row
	/// further. Example: at level 2 the cost is read from row id+2, and the skill is maxed if row
	/// id+3 is missing.
	/// </summary>
	private void UpdateItem()
	{
		if(CurSelectId < 0)
		{
			return;
		}
		
		// 道具区域
		int nSkillLevel = PetData.GetPetSkillLevel(CurSelectId);
		if(nSkillLevel < 0)
		{
			nSkillLevel = 0;
		}
		
		int nNextLevelId = CurSelectId + nSkillLevel;
		
		Tab_PetBattleSkill skill = DataInstance<Tab_PetBattleSkill>.Instance.GetDataById(nNextLevelId);
		if(skill == null)
		{
			return;
		}
		
		CItem item = LearnItem.Item;
		if(item == null)
		{
			item = new CItem();
		}
		// The item object is reused, so it is cleaned before the new id is set, keeping the
		// previous skill's data from showing.
		item.CleanUp();
		item.ItemId= skill.ItemId;
		LearnItem.ChangeItem(item);
		
		int nHaveCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(skill.ItemId);
		string sCountInfo = "";
		// The owned count is colored only when it falls short, so "3/5" shows a colored 3 while
		// "7/5" stays plain.
		if(nHaveCount < skill.ItemCount)
		{
			sCountInfo = ChatTool.SetTextColor(ColorManager.UINeedGoldColor[1], nHaveCount.ToString());
		}
		else
		{
			sCountInfo = nHaveCount.ToString();
		}
		
		LearnItem.SetCountLabel(sCountInfo + "/" + skill.ItemCount);
		
		bool bIsMax = false;
		if(DataInstance<Tab_PetBattleSkill>.Instance.GetDataById(CurSelectId + nSkillLevel + 1) == null)
		{
			bIsMax = true;
		}
		
		bool bLearnSkill = PetData.CanLearnSkill(CurSelectId);
		
		// 按钮
		LearnBtn.isEnabled = bLearnSkill;
		LevelUpRedPoint.SetActive(bLearnSkill);
		LevelUp.SetActive(!bIsMax);
		MaxLevel.SetActive(bIsMax);
	}
	
	/// <summary>
	/// A negative level shows the lock panel and any other level the active panel; each panel is
	/// filled before it is shown.
	/// </summary>
	private void UpdateLeftPanel()
	{
		if(CurSelectId < 0)
		{
			return;
		}
		
		if(PetData.GetPetSkillLevel(CurSelectId) < 0)
		{
			// 未激活
			UpdateLeftLockPanel();
			
			ActivePanel.SetActive(false);
			LockPanel.SetActive(true);
			return ;
		}
		
		UpdateLeftActivePanel();
		
		ActivePanel.SetActive(true);
		LockPanel.SetActive(false);
	}
	
	/// <summary>
	/// Returns early when the passive row or the owning mount is missing, leaving the panel's
	/// earlier contents in place.
	/// </summary>
	private void UpdateLeftLockPanel()
	{
		Tab_PassiveSkillBase passive = GetPassiveSkillDataByPetSkillId(CurSelectId);
		if(passive == null)
		{
			return;
		}
		
		Tab_PetMount mount = PetData.GetPetMountBySkillId(CurSelectId);
		if(mount == null)
		{
			return;
		}
		
		Transform tf = this.LockPanel.transform;
		Transform trans = tf.Find("SkillIcon");
		if(trans != null)
		{
			UIManager.SetSprite(trans.GetComponent<UISprite>(), passive.Icon, null);
		}
		
		trans = tf.Find("Name");
		if(trans != null)
		{
			UIManager.SetLabel(trans.GetComponent<UILabel>(), passive.Name);
		}
		
		trans = tf.Find("UnLockDesc");
		if(trans != null)
		{
			UIManager.SetLabel(trans.GetComponent<UILabel>(), mount.Name + StrDictionary.GetSimpleString(1662346));
		}
		
		trans = tf.Find("Type");
		if(trans != null)
		{
			UIManager.SetLabel(trans.GetComponent<UILabel>(), GetSkillPVPType(passive.CombatType));
		}
		
		trans = tf.Find("CDTime");
		if(trans != null)
		{
			UIManager.SetLabel(trans.GetComponent<UILabel>(), GetCoolDownTime(passive.CoolDownTime) + StrDictionary.GetSimpleString(1662058));
		}
		
		trans = tf.Find("EffectDesc");
		if(trans != null)
		{
			// 技能描述
			string desc = UITool.GetPassiveDesc(passive);
			
			UIManager.SetLabel(trans.GetComponent<UILabel>(), ChatTool.SetTextColor(ColorManager.UITextColor[0], desc));
		}
	}
	
	/// <summary>
	/// Cooldown rows hold milliseconds, so 1500 becomes 1.5; a missing row yields 0.
	/// </summary>
	private float GetCoolDownTime(int nId)
	{
		float ret = 0f;
		Tab_CoolDownTime cd = DataInstance<Tab_CoolDownTime>.Instance.GetDataById(nId);
		if(cd != null)
		{
			ret = cd.CDTime / 1000f;
		}
		
		return ret;
	}
	
	/// <summary>
	/// Shows "level/max". The current description appears only when the level is above 0. The
	/// next-level description comes from row id+level+1, with the max-level text shown when that
	/// row is missing.
	/// </summary>
	private void UpdateLeftActivePanel()
	{
		Tab_PassiveSkillBase passive = GetPassiveSkillDataByPetSkillId(CurSelectId);
		if(passive == null)
		{
			return;
		}
		
		// 对应的坐骑数据不为空切处于激活状态
		if(PetData.GetPetMountBySkillId(CurSelectId) == null)
		{
			return;
		}
		
		int nSkillLevel = PetData.GetPetSkillLevel(CurSelectId);
		
		Transform tf = this.ActivePanel.transform;
		Transform trans = tf.Find("SkillIcon");
		if(trans != null)
		{
			UIManager.SetSprite(trans.GetComponent<UISprite>(), passive.Icon, null);
		}
		
		trans = tf.Find("Name");
		if(trans != null)
		{
			UIManager.SetLabel(trans.GetComponent<UILabel>(), passive.Name);
		}
		
		trans = tf.Find("Level");
		if(trans != null)
		{
			UIManager.SetLabel(trans.GetComponent<UILabel>(), nSkillLevel + "/" + GetSkillMaxLevel(CurSelectId));
		}
		
		trans = tf.Find("Type");
		if(trans != null)
		{
			UIManager.SetLabel(trans.GetComponent<UILabel>(), GetSkillPVPType(passive.CombatType));
		}
		
		trans = tf.Find("CurEffectDesc");
		if(trans != null)
		{
			// 技能描述
			string desc = null;
			if(nSkillLevel > 0)
			{
				desc = UITool.GetPassiveDesc(passive);
			}
			else
			{
				desc = StrDictionary.GetClientDictionaryString("#{2469}");
			}
			
			UIManager.SetLabel(trans.GetComponent<UILabel>(), ChatTool.SetTextColor(ColorManager.UITextColor[0], desc));
		}
		
		trans = tf.Find("NextEffectDesc");
		if(trans != null)
		{
			string desc = null;
			Tab_PetBattleSkill skill = DataInstance<Tab_PetBattleSkill>.Instance.GetDataById(CurSelectId + nSkillLevel + 1);
			if(skill == null)
			{
				// 显示满级显示
				desc = StrDictionary.GetClientDictionaryString("#{2470}");
			}
			else
			{
				Tab_PassiveSkillBase passiveNext = DataInstance<Tab_PassiveSkillBase>.Instance.GetDataById(skill.PassiveSkillId);
				if(passiveNext != null)
				{
					// 技能描述
					desc = UITool.GetPassiveDesc(passiveNext);
				}
			}
			
			UIManager.SetLabel(trans.GetComponent<UILabel>(), ChatTool.SetTextColor(ColorManager.UITextColor[0], desc));
		}
	}
	
	/// <summary>
	/// Combat types 0 and 1 map to fixed labels; any other value uses a dictionary string.
	/// </summary>
	private string GetSkillPVPType(int nType)
	{
		if(0 == nType)
		{
			return "PVP";
		}
		else if(1 == nType)
		{
			return "PVE";
		}
		return StrDictionary.GetClientDictionaryString("#{1662180}");
	}
	
	/// <summary>
	/// Counts consecutive rows from the base id and returns the offset of the first missing row
	/// minus one. Example: rows id to id+5 exist and id+6 is missing, so the result is 5. Returns
	/// -1 when the base row is missing or when all 100 offsets exist.
	/// </summary>
	private int GetSkillMaxLevel(int nSkillId)
	{
		for(int i = 0; i < 100; i++)
		{
			if(DataInstance<Tab_PetBattleSkill>.Instance.GetDataById(nSkillId + i) == null)
			{
				return i-1;
			}
		}
		return -1;
	}
	
	/// <summary>
	/// Handler for PetSkillLevelUp. It finds the unit named nSkillId, redraws it from its base row,
	/// moves the single level-up effect under its icon and restarts it with a sound. It then
	/// refreshes the detail panel and cost for the current selection, which may be a different
	/// skill.
	/// </summary>
	private void OnLevelUp(int nSkillId)
	{
		for(int i = 0; i < this.PetSkillList.childCount; i++)
		{
			Transform tf = this.PetSkillList.GetChild(i);
			for(int j = 0; j < tf.childCount; j++)
			{
				int nId = -1;
				Transform trans = tf.GetChild(j);
				if(int.TryParse(trans.name, out nId) == false)
				{
					continue;
				}
				
				if(nId != nSkillId)
				{
					continue;
				}
				
				// 红点更新
				UpdateRedPoint(tf, nId);
				
				Tab_PetBattleSkill skill = DataInstance<Tab_PetBattleSkill>.Instance.GetDataById(nId);
				if(skill != null)
				{
					ResetSkillUnit(trans, skill, this.PetData.GetPetMountBySkillId(nSkillId));
				}
				
				if(LevelUpEffect == null)
				{
					LevelUpEffect = Object.Instantiate<GameObject>(LevelUpEffectPrefab, trans.Find("Icon"));
				}
				else
				{
					UITool.SetParent(LevelUpEffect.transform, trans.Find("Icon"));
				}
				LevelUpEffect.SetActive(false);
				LevelUpEffect.SetActive(true);
				GameManager.gameManager.SoundManager.PlaySoundEffect(21004, 1f);
			}
		}
		
		UpdateLeftPanel();
		UpdateItem();
	}
	
	/// <summary>
	/// Shows the "RedPoint" child when PetData says the skill can be learned now.
	/// </summary>
	private void UpdateRedPoint(Transform trans, int nId)
	{
		Transform tfTemp = trans.Find("RedPoint");
		if(tfTemp != null)
		{
			tfTemp.gameObject.SetActive(PetData.CanLearnSkill(nId));
		}
	}
	
	/// <summary>
	/// The onCenter callback. It shows both arrows, then hides the left one when go is the first
	/// page and the right one when go is the last page, comparing only against direct children of
	/// PetSkillList.
	/// </summary>
	private void UpdateBtn(GameObject go)
	{
		this.LeftBtn.SetActive(true);
		this.RightBtn.SetActive(true);
		
		for(int i = 0; i < PetSkillList.childCount; i++)
		{
			Transform t = PetSkillList.GetChild(i);
			if(t.gameObject == go)
			{
				if(i <= 0)
				{
					this.LeftBtn.SetActive(false);
				}
				else if(i >= PetSkillList.childCount - 1)
				{
					this.RightBtn.SetActive(false);
				}
			}
		}
	}
}
