/*
 * Runs a popup that shows the player one pending entry at a time from the auto-equip data: a piece
 * of equipment to put on, an item to inspect, or an item to use. Awake binds the widgets and
 * listens for this panel's enable and disable events. While the panel is enabled, each
 * UpdateAutoEquip event runs Init, which picks the first non-empty queue in the order equip,
 * look-equip, item and calls SetState to load the head entry, start a countdown and bind the
 * action button. Clicks set NeedReset, and the next Update runs ChangeState to show the next entry
 * or queue. When every queue is empty it fires AutoEquipSwitchJujied. A pooled effect plays for
 * one second after each equip or use.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Games.Item;
using Shark;

public class AutoEquipLogic : ComponentBase
{
	/// <summary>
	/// Which queue the panel is showing; while it is None, Update skips the countdown and the state
	/// advance.
	/// </summary>
	public enum State
	{
		None = 1,
		Equip,
		LookEquip,
		Item,
	}

	public UILabel m_Title;
	public UIItemCtrl m_ItemCtrl;
	public UILabel m_ItemName;
	public UILabel m_AutoEquipLabel;
	public UIButton m_Button;
	public GameObject m_CloseBtn;
	public GameObject HelpPanel;
	public UILabel HelpLabel;
	public GameObject EffectPrefab;
	/// <summary>
	/// Time.time at which the countdown ends; SetState sets it to the current time plus
	/// m_EquipDuration.
	/// </summary>
	private float m_EquipStartTime = 0;
	/// <summary>
	/// Countdown length in seconds. A value of 2.99 confirms the equip by itself when it runs out,
	/// and -1 means no countdown, so UpdateLabel returns early and the player must click.
	/// </summary>
	private float m_EquipDuration = 0;
	/// <summary>
	/// Set by every action and by close, then consumed by UpdateState, so the panel moves to the
	/// next entry in Update rather than inside the click handler.
	/// </summary>
	private bool NeedReset = false;
	/// <summary>
	/// Active effect instances mapped to the Time.time they started; UpdateEffect retires each one
	/// after one second.
	/// </summary>
	private Dictionary<GameObject, float> EffectDic = new Dictionary<GameObject, float>();
	/// <summary>
	/// Idle effect instances that PlayEffect reuses before creating new ones.
	/// </summary>
	private Stack<GameObject> UnUseEffectList = new Stack<GameObject>();
	/// <summary>
	/// Found or created by the first PlayEffect, then cached.
	/// </summary>
	private Transform EffectParent = null;

	private CItemContainer BackPack
	{
		get
		{
			return GameManager.gameManager.PlayerDataPool.BackPack;
		}
	}

	private CItemContainer EquipPack
	{
		get
		{
			return GameManager.gameManager.PlayerDataPool.EquipPack;
		}
	}

	Games.LogicObj.Obj_MainPlayer MainPlayer
	{
		get
		{
			return ObjManager.Instance.MainPlayer;
		}
	}

	AutoEquipItem AutoEquip
	{
		get
		{
			return GameManager.gameManager.PlayerDataPool.AutoEquip;
		}
	}
	State CurState = State.None;

	/// <summary>
	/// Widgets are read by position from the AttributeList, so the prefab's list must keep slots 0
	/// to 8 in this order. HandleOnEnable is called with the root's own name, so the panel
	/// subscribes to UpdateAutoEquip at once without waiting for an enable event.
	/// </summary>
	public override void Awake()
	{
		AttributeList _attr = GetAttrList();
		m_Title = _attr.m_lstGameObj[0].GetComponent<UILabel>();
		m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(_attr.m_lstGameObj[1].gameObject);
		m_ItemName = _attr.m_lstGameObj[2].GetComponent<UILabel>();
		m_AutoEquipLabel = _attr.m_lstGameObj[3].GetComponent<UILabel>();
		m_Button = _attr.m_lstGameObj[4].GetComponent<UIButton>();
		m_CloseBtn = _attr.m_lstGameObj[5];
		HelpPanel = _attr.m_lstGameObj[6];
		HelpLabel =_attr.m_lstGameObj[7].GetComponent<UILabel>();
		EffectPrefab = _attr.m_lstGameObj[8];
		CurState = State.None;
		NeedReset = false;
		EffectDic = new Dictionary<GameObject, float>();
		UnUseEffectList = new Stack<GameObject>();
		EventDelegate.Add(_attr.m_lstUIButton[0].onClick, OnCloseBtnClick);
		UIManager.SetLabel(HelpLabel, StrDictionary.GetClientDictionaryString("#{40500}"));
		HandleOnEnable(rootObj.name);
		CEventManager.Instance.RegisterEvent<string>(EEventType.UIGameObjectEnable, HandleOnEnable);
		CEventManager.Instance.RegisterEvent<string>(EEventType.UIGameObjectDisable, HandleOnDisable);
	}

	void HandleOnEnable(string str)
	{
		// Enable and disable events are broadcast by name; only those that pass IsEqualObjName
		// toggle the subscription, so Init runs on UpdateAutoEquip only while this panel is
		// enabled.
		if(IsEqualObjName(str) == false) return;
		CEventManager.Instance.RegisterEvent(EEventType.UpdateAutoEquip, Init);
	}

	void HandleOnDisable(string str)
	{
		if(IsEqualObjName(str) == false) return;
		CEventManager.Instance.UnRegisterEvent(EEventType.UpdateAutoEquip, Init);
	}
	/// <summary>
	/// Also triggered by UpdateLabel when the countdown runs out and by ResetEquip in the ring
	/// case. NeedReset and the effect are set even when the player or backpack is missing, so the
	/// panel still advances.
	/// </summary>
	public void OnAutoEquipBtnClick()
	{
		if (MainPlayer != null && BackPack != null)
		{
			AutoEquipEquipment();
		}
		NeedReset = true;
		PlayEffect();
	}

	/// <summary>
	/// Marks the item view as comparing against the player's own gear before LookEquipment opens
	/// it; this action plays no effect.
	/// </summary>
	public void OnLookEquipBtnClick()
	{
		if (MainPlayer != null && BackPack != null)
		{
			GameManager.gameManager.PlayerDataPool.IsComareSelf = true;
			LookEquipment();
		}
		NeedReset = true;
	}

	public void OnUseItemBtnClick()
	{
		if (MainPlayer != null && BackPack != null)
		{
			AutoUseItem();
		}
		NeedReset = true;
		PlayEffect();
	}

	/// <summary>
	/// Discards only the head entry of the active queue, and NeedReset then shows the next entry or
	/// another queue; in state None nothing is ended.
	/// </summary>
	public void OnCloseBtnClick()
	{
		switch (CurState)
		{
		case State.Equip:
			AutoEquip.EndAutoEquip();
			break;
		case State.LookEquip:
			AutoEquip.DeleteLookEquip();
			break;
		case State.Item:
			AutoEquip.EndAutoUseItem();
			break;
		}
		NeedReset = true;
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
	}

	/// <summary>
	/// All per-frame work is done in FixedUpdate, which is called here.
	/// </summary>
	public override void Update ()
	{
		FixedUpdate();
	}

	private void FixedUpdate()
	{
		// When a state is active but the data or the player is gone, the frame returns before
		// UpdateEffect as well, so running effects do not age until both are back.
		if (CurState != State.None)
		{
			if (AutoEquip == null)
			{
				return;
			}
			if (MainPlayer == null)
			{
				return;
			}
			UpdateLabel();
			UpdateState();
		}
		UpdateEffect();
	}

	/// <summary>
	/// Unlike ResetState, this path leaves AutoEquip.IsShowing unchanged when it finds nothing to
	/// show.
	/// </summary>
	private void Init()
	{
		// Hidden first; the reset step of the chosen state may show it again.
		HelpPanel.SetActive(false);
		if (AutoEquip == null)
		{
			SetState(State.None);
			CEventManager.Instance.FireEvent(EEventType.AutoEquipSwitchJujied);
			return;
		}
		if (MainPlayer == null)
		{
			SetState(State.None);
			CEventManager.Instance.FireEvent(EEventType.AutoEquipSwitchJujied);
			return;
		}
		if (AutoEquip.IsAnyEquip())
		{
			InitEquip();
			return;
		}
		if (AutoEquip.IsAnyLookEquip())
		{
			InitLookEquip();
			return;
		}
		if (AutoEquip.IsAnyItem())
		{
			InitItem();
			return;
		}
		SetState(State.None);
		CEventManager.Instance.FireEvent(EEventType.AutoEquipSwitchJujied);
	}

	private void InitEquip()
	{
		SetState(State.Equip);
	}

	private void InitLookEquip()
	{
		SetState(State.LookEquip);
	}

	private void InitItem()
	{
		SetState(State.Item);
	}

	/// <summary>
	/// A negative duration stops here, which covers look-equip, item, and equipment that waits for
	/// the player.
	/// </summary>
	private void UpdateLabel()
	{
		if (AutoEquip == null)
		{
			return;
		}
		if (m_EquipDuration < 0)
		{
			return;
		}
		// Shows whole seconds left and never less than 1. For example, right after SetState with
		// 2.99 the value is 3.99, shown as 3, and it counts 3, 2, 1.
		float timeShow = Mathf.Max(1, m_EquipStartTime - Time.time + 1);
		UIManager.SetLabel(m_AutoEquipLabel,
			(m_ItemCtrl.Item.GetEquipAttrTab == null ? StrDictionary.GetClientDictionaryString("#{1672021}") : StrDictionary.GetClientDictionaryString("#{1672022}")) + "(" + ((int)timeShow).ToString() + ")");
		// When time is up, the action runs as if clicked; UpdateState runs right after in the same
		// frame and restarts the countdown from SetState, so the action fires once.
		if (m_EquipStartTime <= Time.time)
		{
			if (CurState == State.Equip)
			{
				OnAutoEquipBtnClick();
			}
			else if (CurState == State.Item)
			{
				OnUseItemBtnClick();
			}
		}
	}

	private void UpdateState()
	{
		if (NeedReset == true)
		{
			ChangeState();
			NeedReset = false;
		}
	}

	/// <summary>
	/// The colour is looked up by quality index in ColorManager.ItemQualityColor, so the quality
	/// must be a valid index there.
	/// </summary>
	private void UpdateName()
	{
		CItem item = m_ItemCtrl.Item;
		if (item != null)
		{
			UIManager.SetLabel(m_ItemName, item.GetName());
			UIManager.SetLabelColor(m_ItemName, ColorManager.ItemQualityColor[item.GetQuality()]);
		}
	}

	/// <summary>
	/// Old handlers are cleared first so the button calls only the current state's action; in None
	/// it is left with no handler.
	/// </summary>
	private void UpdateButton()
	{
		m_Button.onClick.Clear();
		switch (CurState)
		{
			case State.Equip:
				// This text is overwritten by the UpdateLabel call below whenever the duration is
				// not negative.
				UIManager.SetLabel(m_AutoEquipLabel, m_EquipDuration > 0 ? StrDictionary.GetClientDictionaryString("#{1672022}") : StrDictionary.GetClientDictionaryString("#{1672023}"));
				UpdateLabel();
				EventDelegate.Add(m_Button.onClick, OnAutoEquipBtnClick);
				break;
			case State.LookEquip:
				UIManager.SetLabel(m_AutoEquipLabel, StrDictionary.GetClientDictionaryString("#{1672024}"));
				EventDelegate.Add(m_Button.onClick, OnLookEquipBtnClick);
				break;
			case State.Item:
				UIManager.SetLabel(m_AutoEquipLabel, StrDictionary.GetClientDictionaryString("#{1672021}"));
				EventDelegate.Add(m_Button.onClick, OnUseItemBtnClick);
				break;
		}
	}

	/// <summary>
	/// The item is fetched again from the backpack by guid, so only one still present there is
	/// equipped, and only if CombatIsHeighInEquipedItem allows it. The entry is ended whatever the
	/// outcome.
	/// </summary>
	private void AutoEquipEquipment()
	{
		CItem equip = AutoEquip.GetNowEquip();
		if (equip != null)
		{
			long guid = equip.ItemGuid;
			CItem winItem = GameManager.gameManager.PlayerDataPool.BackPack.GetItemByGuid(guid);
			if (winItem != null)
			{
				if (AutoEquip.CombatIsHeighInEquipedItem(winItem))
				{ 
					MainPlayer.EquipItemInBackPack(winItem);
				}
			}
		}
		AutoEquip.EndAutoEquip();
	}

	/// <summary>
	/// Opens UI 77 with the item through UIBagCtrl.ShowItem, then drops the entry.
	/// </summary>
	private void LookEquipment()
	{
		CItem equip = AutoEquip.GetNowLookEquip();
		if (equip != null)
		{
			UIManager.ShowUI(77, UIBagCtrl.ShowItem, equip);
		}
		AutoEquip.DeleteLookEquip();
	}

	/// <summary>
	/// A stack of more than one that allows batch use and has UseLogicId 26 opens the batch popup
	/// with MainPlayer.UseItem as its callback. Any other item is used at its full count. In both
	/// cases the entry is ended at once, before the popup is answered.
	/// </summary>
	private void AutoUseItem()
	{
		CItem item = AutoEquip.GetNowItem();
		if (item != null)
		{
			if (item.ItemCount > 1 && item.GetCommonItemTab != null && item.GetCommonItemTab.IsCanBatchUse == true && item.GetCommonItemTab.UseLogicId == 26)
			{
				PopBatchUsed.OpenPopBatchUsedUI(item, MainPlayer.UseItem, PopBatchUsed.BatchTipType.Use);
			}
			else
			{
				MainPlayer.UseItem(item, item.ItemCount);
			}
		}
		AutoEquip.EndAutoUseItem();
	}

	/// <summary>
	/// CurState is set before the reset step because that step may call ChangeState or a click
	/// handler that reads it. None returns at once and leaves the widgets and countdown as they
	/// were.
	/// </summary>
	private void SetState(State eState)
	{
		CurState = eState; 
		switch (eState)
		{
			case State.Equip:
				ResetEquip();
				break;
			case State.LookEquip:
				ResetLookEquip();
				break;
			case State.Item:
				ResetItem();
				break;
			case State.None:
				return;
		}
		// Computed after the reset step has chosen m_EquipDuration. If that step advanced through
		// a nested SetState, this call repeats the start time, name and button for whatever state
		// it left.
		m_EquipStartTime = Time.time + m_EquipDuration;
		UpdateName();
		UpdateButton();
	}

	/// <summary>
	/// An empty head ends the entry and lets ChangeState move on.
	/// </summary>
	private void ResetEquip()
	{
		CItem item = AutoEquip.GetNowEquip();
		if (item == null)
		{
			AutoEquip.EndAutoEquip();
			ChangeState();
		}
		else
		{
			m_ItemCtrl.ChangeItem(item);
			// Waits for a click only when GetEquipedItemByComponent finds an item for this slot
			// and the player is above level 80. For example, a level-81 player with that slot
			// filled must confirm, while a level-80 player gets the 2.99 second countdown.
			if (GameManager.gameManager.PlayerDataPool.BackPack.GetEquipedItemByComponent(item.GetEquipAttrTab.Component) != null &&
				GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level > 80)
			{
				m_EquipDuration = -1.0f;
			}
			else
			{
				m_EquipDuration = 2.99f;
			}
			UIManager.SetLabel(m_Title, StrDictionary.GetClientDictionaryString("#{1672025}"));
			HelpPanel.SetActive(CanShowHelpPanel());

			//在新手引导期间，戒指不需要确认，直接替换
			if (item.GetEquipAttrTab != null && item.GetEquipAttrTab.Component == (int)EquipComponents.RING &&
					GameManager.gameManager.MissionManager.Missions.GetMissionFlagById(EMissionFlagId.EMissionFlagId_Ring) == false &&
                    GameManager.gameManager.MissionManager.Missions.IsMissionCommit((int)EMissionID.EMissionID_Getneiji) == true)
			{
				// The click also sets NeedReset, so the next Update runs ChangeState again, which
				// re-shows whatever head is current then.
				OnAutoEquipBtnClick();
				ChangeState();
			}
		}
	}

	/// <summary>
	/// Look-equip entries have no countdown and always wait for a click.
	/// </summary>
	private void ResetLookEquip()
	{
		CItem item = AutoEquip.GetNowLookEquip();
		if (item == null)
		{
			AutoEquip.DeleteLookEquip();
			ChangeState();
		}
		else
		{
			m_ItemCtrl.ChangeItem(item);
			m_EquipDuration = -1.0f;
			UIManager.SetLabel(m_Title, StrDictionary.GetClientDictionaryString("#{1672025}"));
			HelpPanel.SetActive(CanShowHelpPanel());
		}
	}

	/// <summary>
	/// Items wait for a click apart from the skin case below.
	/// </summary>
	private void ResetItem()
	{
		CItem item = AutoEquip.GetNowItem();
		if (item == null)
		{
			AutoEquip.EndAutoUseItem();
			ChangeState();
		}
		else
		{
			m_ItemCtrl.ChangeItem(item);
			m_EquipDuration = -1.0f;
			UIManager.SetLabel(m_Title, StrDictionary.GetClientDictionaryString("#{1672026}"));
			HelpPanel.SetActive(false);
			if (item.GetCommonItemTab.UseLogicId == 20 && !item.GetCommonItemTab.IsUseOnGet)
			{
				// The skin row id is the item id rounded down to a multiple of ten, for example
				// 30457 becomes 30450; a row with EquipType_GanLan is used at once.
				Tab_PlayerSkinBase tabPlayerSkin = DataInstance<Tab_PlayerSkinBase>.Instance.GetDataById(item.ItemId / 10 * 10);
				if (tabPlayerSkin != null && tabPlayerSkin.EquipType == (int)EMountEquipType.EquipType_GanLan)
				{
					OnUseItemBtnClick();
					ChangeState();
				}
			}
		}
	}

	/// <summary>
	/// Stays in the current queue if it still has entries and re-runs SetState to show the new
	/// head; otherwise ResetState picks a queue by the same order Init uses.
	/// </summary>
	private void ChangeState()
	{
		bool isEmpty = false;
		switch (CurState)
		{
		case State.Equip:
			if (!AutoEquip.IsAnyEquip())
			{
				isEmpty = true;
			}
			break;
		case State.LookEquip:
			if (!AutoEquip.IsAnyLookEquip())
			{
				isEmpty = true;
			}
			break;
		case State.Item:
			if (!AutoEquip.IsAnyItem())
			{
				isEmpty = true;
			}
			break;
		}
		if (isEmpty == true)
		{
			ResetState();
		}
		else
		{
			SetState(CurState);
		}
	}

	/// <summary>
	/// Same priority as Init: equipment, then items to inspect, then items to use.
	/// </summary>
	private void ResetState()
	{
		if (AutoEquip.IsAnyEquip())
		{
			SetState(State.Equip);
		}
		else if (AutoEquip.IsAnyLookEquip())
		{
			SetState(State.LookEquip);
		}
		else if (AutoEquip.IsAnyItem())
		{
			SetState(State.Item);
		}
		else
		{
			SetState(State.None);
			CEventManager.Instance.FireEvent(EEventType.AutoEquipSwitchJujied);
			// This is the only place in this class that clears IsShowing.
			AutoEquip.IsShowing = false;
		}
		
	}

	/// <summary>
	/// Help is shown only for an equippable item of green quality or lower when every worn item is
	/// of lower quality. With nothing worn and a green item it returns true.
	/// </summary>
	private bool CanShowHelpPanel()
	{
		if(EquipPack == null)
			return false;

		CItem item = m_ItemCtrl.Item;
		if (item == null)
		{
			return false;
		}
	
		if (item.GetCommonItemTab == null)
		{
			return false;
		}

		if (item.GetEquipAttrTab == null)
		{
			return false;
		}

		if (item.GetQuality() > (int)EItemQuality.ItemQuality_Green)
		{
			return false;
		}

		// Any worn item of equal or higher quality hides the help.
		for (int i = 0; i < EquipPack.ItemList.Count; ++i) 
		{
			if (EquipPack.ItemList[i].GetQuality() >= item.GetQuality()){
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// The root is looked up by name under the first UIRoot or created there, then placed at a
	/// fixed local offset; it is cached, so this runs once.
	/// </summary>
	private void PlayEffect()
	{
		GameObject _gameObj = null;

		if (EffectParent == null)
		{
			Transform _EquipRoot = UIRoot.list[0].transform.Find("AutoEquipEffectRoot");
            if (_EquipRoot != null)
            {
                _gameObj = _EquipRoot.gameObject;
            }

            if (_gameObj == null)
            {
                _gameObj = new GameObject("AutoEquipEffectRoot");
            }

			EffectParent = _gameObj.transform;
			
			EffectParent.parent = UIRoot.list[0].transform;
			EffectParent.localPosition = new Vector3(212.0f, -88.0f, 0.0f);
			EffectParent.localRotation = Quaternion.identity;
			EffectParent.localScale = Vector3.one;
		}

		_gameObj = null;
		if (UnUseEffectList.Count > 0)
		{
			// Reuses an idle instance if there is one; otherwise a new one is created from the
			// prefab under the root.
			_gameObj = UnUseEffectList.Pop() as GameObject;
		}

		if (_gameObj == null)
		{
			_gameObj = UnityEngine.Object.Instantiate<GameObject>(EffectPrefab, EffectParent);
		}

		// The start time lets UpdateEffect retire it one second later.
		EffectDic.Add(_gameObj, Time.time);
		_gameObj.SetActive(true);
	}

	/// <summary>
	/// Entries started more than one second ago are deactivated and returned to the idle stack.
	/// </summary>
	private void UpdateEffect()
	{
		if (EffectDic.Count <= 0)
		{
			return;
		}

		// Expired keys are gathered first and removed afterwards, because a Dictionary cannot be
		// changed while it is being enumerated.
		List<GameObject> DeleteEffectList = new List<GameObject>();
		foreach (KeyValuePair<GameObject, float> keyValue in EffectDic) 
		{
			if ((Time.time - keyValue.Value) > 1.0f)
			{
				DeleteEffectList.Add(keyValue.Key);
			}
		}

		for (int i = 0; i < DeleteEffectList.Count; ++i)
		{
			GameObject obj = DeleteEffectList[i];
			EffectDic.Remove(obj);
			UnUseEffectList.Push(obj);
			obj.SetActive(false);
		}
	}

	/// <summary>
	/// Drops the UpdateAutoEquip subscription by calling HandleOnDisable with its own name, then
	/// removes both listeners that Awake registered.
	/// </summary>
	public override void Dispose()
	{
		HandleOnDisable(rootObj.name);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIGameObjectEnable, HandleOnEnable);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIGameObjectDisable, HandleOnDisable);
	}
}
