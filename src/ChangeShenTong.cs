/*
 * Drives a panel where the player edits three saved skill setups held in vList, each with a name
 * and a list of active skill ids that picks one variant per skill family (ids with the same value
 * of id / 100). On enable the setups are copied from PlayerDataPool. Clicks then edit that copy
 * and redraw the skill column, the variant column and the star sky list. On disable the copy is
 * written back to PlayerDataPool and sent to the server with the active setup id. FangAnNum
 * selects the setup being edited, and vTab, loaded in InitSkillInfo, must be set before the
 * variant column can draw.
 */
using Games;
using Games.Item;
using Shark;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Handlers are wired once in Awake and removed in Dispose. OnUIEnable and OnUIDisable reach every
/// listener, so both handlers first check that the name belongs to this panel.
/// </summary>
public class ChangeShenTong : ComponentBase
{
	public GameObject m_SkillList;

	public GameObject m_ShenTongList;

	public GameObject m_FangAnList;

	public GameObject m_ActiveLabel;

	public UIInput m_Input;

	public GameObject m_ChangeName;

	public GameObject m_ActiveBtn;

	/// <summary>
	/// Index into vTab.SkillList of the skill whose variants the middle column shows.
	/// OnClickShenTong and OKRestore redraw with it, and UpdateShenTongPanel keeps it current. It
	/// starts at 1, the same index SelectSkill(1) uses.
	/// </summary>
	private int SkillToShenTongIndex = 1;

	/// <summary>
	/// Row for the player's MenPai, reloaded by InitSkillInfo; while it is null UpdateShenTongPanel
	/// draws nothing.
	/// </summary>
	private Tab_OccupationBase vTab;

	/// <summary>
	/// Working copy of the player's setups, rebuilt on each enable; InitName reads entries 0 to 2,
	/// so it needs at least three.
	/// </summary>
	public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDChangeShenTongInfo> vList;

	/// <summary>
	/// Index of the setup being edited, also the name of its child node under m_FangAnList; a
	/// variant whose id ends in FangAnNum + 1 gets the TuiJian marker.
	/// </summary>
	private int FangAnNum;

	/// <summary>
	/// True from a variant icon press until its release; the delayed ShowUI opens the info popup
	/// only while it is still true.
	/// </summary>
	private bool Mark;

	/// <summary>
	/// Scroll view whose first child is the grid of star sky entries.
	/// </summary>
	private GameObject m_StarSkyList;

	private GameObject m_StarSkySkillBtn;

	/// <summary>
	/// Template cloned when the grid has fewer children than star sky rows.
	/// </summary>
	private GameObject m_StarSkySkill;

	public override void Awake()
	{
		// The attribute list order is fixed: indices 0 to 9 feed the fields below, so reordering
		// the prefab list breaks every lookup.
		List<GameObject> attrList = base.GetAttrList().m_lstGameObj;
		this.m_SkillList = attrList[0];
		this.m_ShenTongList = attrList[1];
		this.m_FangAnList = attrList[2];
		this.m_ActiveLabel = attrList[3];
		this.m_Input = attrList[4].GetComponent<UIInput>();
		this.m_ChangeName = attrList[5];
		this.m_ActiveBtn = attrList[6];
		this.m_StarSkyList = attrList[7];
		this.m_StarSkySkillBtn = attrList[8];
		this.m_StarSkySkillBtn.transform.Find("SkillIcon").GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnStarSkyClick)));
		this.m_StarSkySkill = attrList[9];
		// Clicks land on each setup's Bg child; OnClickFangAn climbs to the parent to read the
		// index from its name.
		UIEventListener.Get(this.m_FangAnList.transform.Find("0/Bg").gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickFangAn);
		UIEventListener.Get(this.m_FangAnList.transform.Find("1/Bg").gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickFangAn);
		UIEventListener.Get(this.m_FangAnList.transform.Find("2/Bg").gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickFangAn);
		UIEventListener.Get(this.rootTransform.Find("ChangeNamebtn").gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickOpenChangeName);
		// Only skill_2 to skill_5 are clickable; skill_1 shows the class portrait set in
		// InitSkillInfo.
		UIEventListener.Get(this.m_SkillList.transform.Find("skill_2/SkillIcon").gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickSkill);
		UIEventListener.Get(this.m_SkillList.transform.Find("skill_3/SkillIcon").gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickSkill);
		UIEventListener.Get(this.m_SkillList.transform.Find("skill_4/SkillIcon").gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickSkill);
		UIEventListener.Get(this.m_SkillList.transform.Find("skill_5/SkillIcon").gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickSkill);
		UIEventListener.Get(this.rootTransform.Find("Panel/Help").gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickHelp);
		// Each variant icon gets a click handler plus press and release hooks: a click selects the
		// variant, while holding the press for 0.5 seconds opens its info popup through ShowUI.
		UIEventListener.Get(this.m_ShenTongList.transform.Find("ShenTongInfo/ShenTong_0/Icon").gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickShenTong);
		this.m_ShenTongList.transform.Find("ShenTongInfo/ShenTong_0/Icon").GetComponent<UIEventTrigger>().onPress.Add(new EventDelegate(new EventDelegate.Callback(this.OnPressIcon_1)));
		this.m_ShenTongList.transform.Find("ShenTongInfo/ShenTong_0/Icon").GetComponent<UIEventTrigger>().onRelease.Add(new EventDelegate(new EventDelegate.Callback(this.OnReleaseIcon)));
		UIEventListener.Get(this.m_ShenTongList.transform.Find("ShenTongInfo/ShenTong_1/Icon").gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickShenTong);
		this.m_ShenTongList.transform.Find("ShenTongInfo/ShenTong_1/Icon").GetComponent<UIEventTrigger>().onPress.Add(new EventDelegate(new EventDelegate.Callback(this.OnPressIcon_2)));
		this.m_ShenTongList.transform.Find("ShenTongInfo/ShenTong_1/Icon").GetComponent<UIEventTrigger>().onRelease.Add(new EventDelegate(new EventDelegate.Callback(this.OnReleaseIcon)));
		UIEventListener.Get(this.m_ShenTongList.transform.Find("ShenTongInfo/ShenTong_2/Icon").gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickShenTong);
		this.m_ShenTongList.transform.Find("ShenTongInfo/ShenTong_2/Icon").GetComponent<UIEventTrigger>().onPress.Add(new EventDelegate(new EventDelegate.Callback(this.OnPressIcon_3)));
		this.m_ShenTongList.transform.Find("ShenTongInfo/ShenTong_2/Icon").GetComponent<UIEventTrigger>().onRelease.Add(new EventDelegate(new EventDelegate.Callback(this.OnReleaseIcon)));
		UIEventListener.Get(this.m_ShenTongList.transform.Find("ShenTongInfo/ShenTong_3/Icon").gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickShenTong);
		this.m_ShenTongList.transform.Find("ShenTongInfo/ShenTong_3/Icon").GetComponent<UIEventTrigger>().onPress.Add(new EventDelegate(new EventDelegate.Callback(this.OnPressIcon_4)));
		this.m_ShenTongList.transform.Find("ShenTongInfo/ShenTong_3/Icon").GetComponent<UIEventTrigger>().onRelease.Add(new EventDelegate(new EventDelegate.Callback(this.OnReleaseIcon)));
		UIEventListener.Get(this.m_ChangeName.transform.Find("Btn/Okbtn/Bg").gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickOKChangeName);
		UIEventListener.Get(this.m_ChangeName.transform.Find("Btn/CloseBtn/Bg").gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickCloseChangeName);
		UIEventListener.Get(this.m_ChangeName.transform.Find("Panel/Close").gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickCloseChangeName);
		UIEventListener.Get(this.m_ActiveBtn.transform.parent.Find("Btn1/Bg").gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickRestore);
		// Calls the enable logic with this panel's own name so the name check passes and the data
		// is loaded before any OnUIEnable event arrives.
		this.HandleOnEnable(this.rootObj.name);
		CEventManager.Instance.RegisterEvent<string>(EEventType.OnUIEnable, new MyEventHandler<string>(this.HandleOnEnable));
		CEventManager.Instance.RegisterEvent<string>(EEventType.OnUIDisable, new MyEventHandler<string>(this.HandleOnDisable));
		CEventManager.Instance.RegisterEvent<int>(EEventType.StarSkyFangAnClick, new MyEventHandler<int>(this.StarSkyClick));
		CEventManager.Instance.RegisterEvent(EEventType.UpdateStarSkyIcon, new MyEventHandler(this.SetStarSkyIcon));
	}

	public void HandleOnEnable(string vStr)
	{
		if (!base.IsEqualObjName(vStr))
		{
			return;
		}
		// A new list object is filled from PlayerDataPool.ChangeShenTong, and HandleOnDisable
		// passes this list back through InitChangeShenTongInfo.
		this.vList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDChangeShenTongInfo>();
		this.vList.Clear();
		this.vList.AddRange(GameManager.gameManager.PlayerDataPool.ChangeShenTong);
		// Editing starts on the setup that is currently active.
		this.FangAnNum = GameManager.gameManager.PlayerDataPool.ActiveChangeShenTongId;
		this.Init();
		this.InitName();
		// Clears any press left from an earlier showing, so a pending ShowUI coroutine does not
		// open the popup.
		this.Mark = false;
		// FangAnNum was just set to the active id, so the comparison holds and the active label
		// and button are shown.
		this.UpdateFangAnActive(this.FangAnNum == GameManager.gameManager.PlayerDataPool.ActiveChangeShenTongId);
		this.SetStarSkyList();
		this.SetStarSkyIcon();
	}

	/// <summary>
	/// Runs the disable path first, so the edits are saved and sent, then removes the four handlers
	/// registered in Awake.
	/// </summary>
	public override void Dispose()
	{
		this.HandleOnDisable(this.rootObj.name);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnUIEnable, new MyEventHandler<string>(this.HandleOnEnable));
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnUIDisable, new MyEventHandler<string>(this.HandleOnDisable));
		CEventManager.Instance.UnRegisterEvent<int>(EEventType.StarSkyFangAnClick, new MyEventHandler<int>(this.StarSkyClick));
		CEventManager.Instance.UnRegisterEvent(EEventType.UpdateStarSkyIcon, new MyEventHandler(this.SetStarSkyIcon));
	}

	/// <summary>
	/// Saves the working copy to PlayerDataPool, then sends CG_ChangeActiveChangeShenTong with the
	/// active id and every setup, and fires RefreshSkillBar with false.
	/// </summary>
	public void HandleOnDisable(string vStr)
	{
		if (!base.IsEqualObjName(vStr))
		{
			return;
		}
		GameManager.gameManager.PlayerDataPool.InitChangeShenTongInfo(this.vList);
		GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeActiveChangeShenTong changeMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeActiveChangeShenTong();
		// The active id comes from PlayerDataPool, which OnClickOK updates; switching FangAnNum
		// alone does not change it.
		changeMsg.ActiveId = GameManager.gameManager.PlayerDataPool.ActiveChangeShenTongId;
		changeMsg.ChangeShenTongInfo.Clear();
		changeMsg.ChangeShenTongInfo.AddRange(this.vList);
		NetworkSystem.Instance.SendMessage(changeMsg);
		CEventManager.Instance.FireEvent<bool>(EEventType.RefreshSkillBar, false);
	}

	/// <summary>
	/// For setups 0 to 2 the lock overlay follows bit 151 + i of FunctionOpen and is shown when the
	/// bit is clear; the label shows the setup's name. Example: with bit 152 clear, setup 1 shows
	/// its lock.
	/// </summary>
	public void InitName()
	{
		for (int i = 0; i < 3; i++)
		{
			if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 151 + i))
			{
				this.m_FangAnList.transform.Find(i.ToString() + "/Lock").gameObject.SetActive(true);
			}
			else
			{
				this.m_FangAnList.transform.Find(i.ToString() + "/Lock").gameObject.SetActive(false);
			}
			this.m_FangAnList.transform.Find(i.ToString() + "/Label").GetComponent<UILabel>().text = this.vList[i].Name;
		}
	}

	public void OnClickOpenChangeName(GameObject vObj)
	{
		// Clears the input before the rename dialog pops up, so an earlier entry does not
		// reappear.
		this.m_Input.value = "";
		UIAnimationUtil.AddPopUIAnimation(2, this.m_ChangeName);
	}

	/// <summary>
	/// The four press handlers differ only in which ShenTong_n node they pass to ShowUI.
	/// </summary>
	public void OnPressIcon_1()
	{
		GameObject go = this.m_ShenTongList.transform.Find("ShenTongInfo/ShenTong_0").gameObject;
		this.Mark = true;
		StartCoroutineManager.inst.StartCoroutine(this.ShowUI(go));
	}

	public void OnPressIcon_2()
	{
		GameObject go = this.m_ShenTongList.transform.Find("ShenTongInfo/ShenTong_1").gameObject;
		this.Mark = true;
		StartCoroutineManager.inst.StartCoroutine(this.ShowUI(go));
	}

	public void OnPressIcon_3()
	{
		GameObject go = this.m_ShenTongList.transform.Find("ShenTongInfo/ShenTong_2").gameObject;
		this.Mark = true;
		StartCoroutineManager.inst.StartCoroutine(this.ShowUI(go));
	}

	public void OnPressIcon_4()
	{
		GameObject go = this.m_ShenTongList.transform.Find("ShenTongInfo/ShenTong_3").gameObject;
		this.Mark = true;
		StartCoroutineManager.inst.StartCoroutine(this.ShowUI(go));
	}

	/// <summary>
	/// Waits 0.5 seconds and, if no release has cleared Mark, opens UI 327. Its callback fires
	/// ShowShenTongInfo with the slot's local position and the skill id parsed from the slot's ID
	/// label.
	/// </summary>
	private IEnumerator ShowUI(GameObject go)
	{
		yield return new WaitForSeconds(0.5f);
		if (this.Mark)
		{
			UIManager.ShowUI(327, delegate(bool bSync, object[] vParam)
			{
				CEventManager.Instance.FireEvent<Vector3, int>(EEventType.ShowShenTongInfo, go.transform.localPosition, int.Parse(go.transform.Find("ID").GetComponent<UILabel>().text));
			}, new object[0]);
		}
		yield break;
	}

	/// <summary>
	/// Any release clears Mark, so a coroutine still waiting skips the popup; it also closes UI 327
	/// in case it was already opened.
	/// </summary>
	public void OnReleaseIcon()
	{
		this.Mark = false;
		UIManager.CloseUI(327, true, false, null, new object[0]);
	}

	public void OnClickCloseChangeName(GameObject vObj)
	{
		UIAnimationUtil.CommonCloseUI(this.m_ChangeName, new EventDelegate.Callback(this.CloseBossInfoPanel));
	}

	/// <summary>
	/// Callback for the close animation; hides the rename dialog once CommonCloseUI calls it.
	/// </summary>
	public void CloseBossInfoPanel()
	{
		this.m_ChangeName.SetActive(false);
	}

	/// <summary>
	/// Measures a name: ASCIIEncoding turns every character outside ASCII into '?' (byte 63), and
	/// each '?' counts twice. So "abc" gives 3 and four non-ASCII characters give 8. A literal '?'
	/// typed by the player also counts 2.
	/// </summary>
	public int len(string str)
	{
		byte[] bytes = new ASCIIEncoding().GetBytes(str);
		int count = 0;
		for (int i = 0; i <= bytes.Length - 1; i++)
		{
			if (bytes[i] == 63)
			{
				count++;
			}
			count++;
		}
		return count;
	}

	public void OnClickOKChangeName(GameObject vObj)
	{
		// Only names whose len is 1 to 8 are accepted; otherwise a notice is shown and the dialog
		// stays open. Example: five non-ASCII characters give 10 and are refused, and empty input
		// gives 0 and is refused.
		int nameLength = this.len(this.m_Input.value);
		if (nameLength <= 0 || nameLength > 8)
		{
			CEventManager.Instance.FireEvent<string>(EEventType.ShowCenterNotice, StrDictionary.GetClientDictionaryString("#{200003}", new object[0]));
			return;
		}
		// Only the working copy and the label change here; the new name reaches PlayerDataPool and
		// the server in HandleOnDisable.
		this.vList[this.FangAnNum].Name = this.m_Input.value;
		this.UpdateChangeName();
		UIAnimationUtil.CommonCloseUI(this.m_ChangeName, new EventDelegate.Callback(this.CloseBossInfoPanel));
		this.m_Input.value = "";
	}

	public void UpdateChangeName()
	{
		this.m_FangAnList.transform.Find(this.FangAnNum.ToString() + "/Label").GetComponent<UILabel>().text = this.vList[this.FangAnNum].Name;
	}

	public void OnClickRestore(GameObject vObj)
	{
		// Asks for confirmation first; OKRestore runs only from the OK button.
		MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{1735}", new object[0]), null, new MessageBoxLogic.OnOKClickParam(this.OKRestore), null, null, null, NGUIText.Alignment.Left, -1, -1, StrDictionary.GetClientDictionaryString("#{1662072}", new object[0]), StrDictionary.GetClientDictionaryString("#{1663017}", new object[0]), null, null, null, -1);
	}

	/// <summary>
	/// Resets the edited setup. Each active skill's family base is id / 100 * 100. The skill
	/// becomes base + FangAnNum + 1 if owned, else the owned variant among base + 1 to base + 3
	/// with the highest k, else the bare base. Example with FangAnNum 0 and active 10302: 10301 if
	/// owned; otherwise 10303 if owned, then 10302 if owned; otherwise 10300.
	/// </summary>
	private void OKRestore(object param)
	{
		for (int i = 0; i < this.vList[this.FangAnNum].ActiveSkill.Count; i++)
		{
			bool ownsRecommended = false;
			for (int j = 0; j < GameManager.gameManager.PlayerDataPool.OwnSkillInfo.Length; j++)
			{
				if (GameManager.gameManager.PlayerDataPool.OwnSkillInfo[j].SkillId == this.vList[this.FangAnNum].ActiveSkill[i] / 100 * 100 + this.FangAnNum + 1)
				{
					this.vList[this.FangAnNum].ActiveSkill[i] = this.vList[this.FangAnNum].ActiveSkill[i] / 100 * 100 + this.FangAnNum + 1;
					ownsRecommended = true;
					break;
				}
			}
			if (!ownsRecommended)
			{
				bool ownsVariant = false;
				// The k loop does not stop at the first match, so when several variants are owned
				// the last one found, the highest k, is kept.
				for (int k = 1; k <= 3; k++)
				{
					for (int j = 0; j < GameManager.gameManager.PlayerDataPool.OwnSkillInfo.Length; j++)
					{
						if (GameManager.gameManager.PlayerDataPool.OwnSkillInfo[j].SkillId == this.vList[this.FangAnNum].ActiveSkill[i] / 100 * 100 + k)
						{
							this.vList[this.FangAnNum].ActiveSkill[i] = this.vList[this.FangAnNum].ActiveSkill[i] / 100 * 100 + k;
							ownsVariant = true;
							break;
						}
					}
				}
				if (!ownsVariant)
				{
					// With no owned variant the id falls back to the family base itself.
					this.vList[this.FangAnNum].ActiveSkill[i] = this.vList[this.FangAnNum].ActiveSkill[i] / 100 * 100;
				}
			}
		}
		string stringParam = "";
		// The default name comes from Tab_ClientConfig row FangAnNum + 2104; a missing row leaves
		// the name empty.
		Tab_ClientConfig dataById = DataInstance<Tab_ClientConfig>.Instance.GetDataById(this.FangAnNum + 2104);
		if (dataById != null)
		{
			stringParam = dataById.StringParam;
		}
		this.vList[this.FangAnNum].Name = stringParam;
		this.UpdateChangeName();
		// The variant column and skill icons are redrawn, while InitSkillInfo(false) keeps the
		// current skill selection.
		this.UpdateShenTongPanel(this.SkillToShenTongIndex);
		MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{1736}", new object[0]));
		this.InitSkillInfo(false);
	}

	/// <summary>
	/// Makes the edited setup the player's active one in PlayerDataPool and shows the active label
	/// and button; the server learns of it in HandleOnDisable.
	/// </summary>
	public void OnClickOK(GameObject vObj)
	{
		GameManager.gameManager.PlayerDataPool.ActiveChangeShenTongId = this.FangAnNum;
		this.UpdateFangAnActive(true);
		MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{1737}", new object[]
		{
			this.vList[this.FangAnNum].Name
		}));
	}

	/// <summary>
	/// The active label and the button group are shown or hidden together; callers pass whether the
	/// edited setup is the active one.
	/// </summary>
	public void UpdateFangAnActive(bool bFlag)
	{
		this.m_ActiveLabel.SetActive(bFlag);
		this.m_ActiveBtn.SetActive(bFlag);
	}

	/// <summary>
	/// Marks only FangAnNum's node as Active, which needs the children to be named 0, 1, 2 in
	/// order. It then redraws the skills and selects skill index 1.
	/// </summary>
	public void Init()
	{
		for (int i = 0; i < this.m_FangAnList.transform.childCount; i++)
		{
			this.m_FangAnList.transform.Find(i.ToString() + "/Active").gameObject.SetActive(false);
		}
		this.m_FangAnList.transform.Find(this.FangAnNum.ToString() + "/Active").gameObject.SetActive(true);
		this.InitSkillInfo(true);
	}

	/// <summary>
	/// Draws the skill column from the class's SkillList, leaving out its last entry. For each base
	/// id, an active skill in the same family replaces it, and its icon goes on skill_(i + 1). Slot
	/// skill_1 instead shows the class portrait, named "role" plus MenPai / 10; MenPai 23, for
	/// example, gives "role2". With IsUpdateShenTong true it also selects index 1.
	/// </summary>
	public void InitSkillInfo(bool IsUpdateShenTong = true)
	{
		this.vTab = DataInstance<Tab_OccupationBase>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.AttrData.MenPai);
		if (this.vTab == null)
		{
			return;
		}
		for (int i = 0; i < this.vTab.SkillList.Count - 1; i++)
		{
			int skillId = this.vTab.SkillList[i];
			List<int> activeSkill = this.vList[this.FangAnNum].ActiveSkill;
			for (int j = 0; j < activeSkill.Count; j++)
			{
				// If several active skills share the family, the last one in the list wins.
				if (skillId / 100 == activeSkill[j] / 100)
				{
					skillId = activeSkill[j];
				}
			}
			// A skill with no Tab_SkillEx row leaves its slot's icon unchanged.
			Tab_SkillEx dataById = DataInstance<Tab_SkillEx>.Instance.GetDataById(skillId);
			if (dataById != null)
			{
				if (i == 0)
				{
					this.m_SkillList.transform.Find("skill_" + (i + 1).ToString() + "/SkillIcon").GetComponent<UISprite>().spriteName = "role" + (GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10).ToString();
				}
				else
				{
					this.m_SkillList.transform.Find("skill_" + (i + 1).ToString() + "/SkillIcon").GetComponent<UISprite>().spriteName = dataById.Icon;
					this.m_SkillList.transform.Find("skill_" + (i + 1).ToString() + "/SkillIcon").GetComponent<UIButton>().normalSprite = dataById.Icon;
					this.m_SkillList.transform.Find("skill_" + (i + 1).ToString() + "/SkillIcon").GetComponent<UIButton>().hoverSprite = dataById.Icon;
					this.m_SkillList.transform.Find("skill_" + (i + 1).ToString() + "/SkillIcon").GetComponent<UIButton>().pressedSprite = dataById.Icon;
					this.m_SkillList.transform.Find("skill_" + (i + 1).ToString() + "/SkillIcon").GetComponent<UIButton>().disabledSprite = dataById.Icon;
				}
			}
		}
		if (IsUpdateShenTong)
		{
			this.SelectSkill(1);
		}
	}

	public void OnClickFangAn(GameObject go)
	{
		// go is the Bg child; its parent's name holds the setup index.
		go = go.transform.parent.gameObject;
		int fangAnIndex = int.Parse(go.name);
		// A setup whose FunctionOpen bit 151 + index is clear is refused with a tip showing the
		// UnlockParam of Tab_FunctionBase row 151 + index.
		if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 151 + fangAnIndex))
		{
			int unlockParam = DataInstance<Tab_FunctionBase>.Instance.GetDataById(151 + fangAnIndex).UnlockParam;
			MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{1738}", new object[]
			{
				unlockParam
			}));
			return;
		}
		for (int i = 0; i < this.m_FangAnList.transform.childCount; i++)
		{
			this.m_FangAnList.transform.Find(i.ToString() + "/Active").gameObject.SetActive(false);
		}
		this.FangAnNum = int.Parse(go.name);
		go.transform.Find("Active").gameObject.SetActive(true);
		this.InitSkillInfo(true);
		this.UpdateFangAnActive(this.FangAnNum == GameManager.gameManager.PlayerDataPool.ActiveChangeShenTongId);
		// Switching setups returns to the skill view and hides the star sky list.
		this.m_SkillList.SetActive(true);
		this.m_StarSkyList.SetActive(false);
	}

	/// <summary>
	/// Applies a clicked variant to the edited setup. Locked or already selected variants are
	/// ignored. Otherwise every active skill in the clicked id's family is replaced by it; clicking
	/// 10303, for example, turns an active 10301 into 10303.
	/// </summary>
	public void OnClickShenTong(GameObject go)
	{
		go = go.transform.parent.gameObject;
		if (go.transform.Find("Lock").gameObject.activeSelf)
		{
			return;
		}
		if (go.transform.Find("Select").gameObject.activeSelf)
		{
			return;
		}
		int skillId = int.Parse(go.transform.Find("ID").GetComponent<UILabel>().text);
		for (int i = 0; i < this.vList[this.FangAnNum].ActiveSkill.Count; i++)
		{
			if (this.vList[this.FangAnNum].ActiveSkill[i] / 100 == skillId / 100)
			{
				this.vList[this.FangAnNum].ActiveSkill[i] = skillId;
			}
		}
		// Redraws the variant column for the skill shown, then plays the effect and swaps the icon
		// on whichever of skill_2 to skill_5 is selected.
		this.UpdateShenTongPanel(this.SkillToShenTongIndex);
		for (int j = 2; j <= 5; j++)
		{
			if (this.m_SkillList.transform.Find("skill_" + j.ToString() + "/Select").gameObject.activeSelf)
			{
				this.SetSkillEffect(this.m_SkillList.transform.Find("skill_" + j.ToString()).gameObject, skillId);
			}
		}
	}

	public void OnClickSkill(GameObject go)
	{
		go = go.transform.parent.gameObject;
		// The slot's ID label holds its index into vTab.SkillList; clicking a skill also leaves
		// star sky mode.
		int skillIndex = int.Parse(go.transform.Find("ID").GetComponent<UILabel>().text);
		this.m_ShenTongList.transform.Find("ShenTongInfo").gameObject.SetActive(true);
		this.m_StarSkyList.SetActive(false);
		this.SelectSkill(skillIndex);
	}

	/// <summary>
	/// Index n highlights slot skill_(n + 1) and shows the variants of vTab.SkillList[n]; index 1,
	/// for example, selects skill_2. All six slots are cleared first, so the skill list must
	/// contain skill_1 to skill_6.
	/// </summary>
	public void SelectSkill(int nSkillIndex)
	{
		for (int i = 0; i < 6; i++)
		{
			this.m_SkillList.transform.Find("skill_" + (i + 1).ToString() + "/Select").gameObject.SetActive(false);
		}
		this.m_SkillList.transform.Find("skill_" + (nSkillIndex + 1).ToString() + "/Select").gameObject.SetActive(true);
		this.UpdateShenTongPanel(nSkillIndex);
		// Tweens are reset before being enabled, so the column's fade and slide replay on every
		// selection.
		this.m_ShenTongList.transform.Find("ShenTongInfo/Sprite").GetComponent<TweenAlpha>().ResetToBeginning();
		this.m_ShenTongList.transform.Find("ShenTongInfo/Sprite").GetComponent<TweenPosition>().ResetToBeginning();
		this.m_ShenTongList.transform.Find("ShenTongInfo/ShenTong_1").GetComponent<TweenAlpha>().ResetToBeginning();
		this.m_ShenTongList.transform.Find("ShenTongInfo/ShenTong_2").GetComponent<TweenAlpha>().ResetToBeginning();
		this.m_ShenTongList.transform.Find("ShenTongInfo/ShenTong_3").GetComponent<TweenAlpha>().ResetToBeginning();
		this.m_ShenTongList.transform.Find("ShenTongInfo/Sprite").GetComponent<TweenPosition>().enabled = true;
		this.m_ShenTongList.transform.Find("ShenTongInfo/Sprite").GetComponent<TweenAlpha>().enabled = true;
		this.m_ShenTongList.transform.Find("ShenTongInfo/ShenTong_1").GetComponent<TweenAlpha>().enabled = true;
		this.m_ShenTongList.transform.Find("ShenTongInfo/ShenTong_2").GetComponent<TweenAlpha>().enabled = true;
		this.m_ShenTongList.transform.Find("ShenTongInfo/ShenTong_3").GetComponent<TweenAlpha>().enabled = true;
	}

	/// <summary>
	/// Fills the four variant slots for vTab.SkillList[SkillIndex]: slot i shows skill id base + i,
	/// so slot 0 is the base skill itself. Each slot gets its icon and name, the id in its hidden
	/// ID label, the owned level (0 when unowned) and a lock when the player does not own it. Ids
	/// with no Tab_SkillEx row leave their slot as it was drawn before.
	/// </summary>
	public void UpdateShenTongPanel(int SkillIndex)
	{
		// Stored before the null check, so later redraws use the new index even when nothing is
		// drawn now.
		this.SkillToShenTongIndex = SkillIndex;
		if (this.vTab == null)
		{
			return;
		}
		int id = this.vTab.SkillList[SkillIndex];
		Tab_SkillEx dataById = DataInstance<Tab_SkillEx>.Instance.GetDataById(id);
		if (dataById != null)
		{
			this.m_ShenTongList.transform.Find("ShenTongInfo/ShenTong_0/Icon").GetComponent<UISprite>().spriteName = dataById.Icon;
		}
		for (int i = 0; i <= 3; i++)
		{
			int skillId = this.vTab.SkillList[SkillIndex] + i;
			Tab_SkillEx skillTab = DataInstance<Tab_SkillEx>.Instance.GetDataById(skillId);
			if (skillTab != null)
			{
				this.m_ShenTongList.transform.Find("ShenTongInfo/ShenTong_" + i.ToString() + "/Icon").GetComponent<UISprite>().spriteName = skillTab.Icon;
				this.m_ShenTongList.transform.Find("ShenTongInfo/ShenTong_" + i.ToString() + "/Icon").GetComponent<UIButton>().normalSprite = skillTab.Icon;
				this.m_ShenTongList.transform.Find("ShenTongInfo/ShenTong_" + i.ToString() + "/Icon").GetComponent<UIButton>().hoverSprite = skillTab.Icon;
				this.m_ShenTongList.transform.Find("ShenTongInfo/ShenTong_" + i.ToString() + "/Icon").GetComponent<UIButton>().pressedSprite = skillTab.Icon;
				this.m_ShenTongList.transform.Find("ShenTongInfo/ShenTong_" + i.ToString() + "/Icon").GetComponent<UIButton>().disabledSprite = skillTab.Icon;
				bool owned = false;
				int skillLevel = 0;
				for (int j = 0; j < GameManager.gameManager.PlayerDataPool.OwnSkillInfo.Length; j++)
				{
					if (GameManager.gameManager.PlayerDataPool.OwnSkillInfo[j].SkillId == skillId)
					{
						owned = true;
						skillLevel = GameManager.gameManager.PlayerDataPool.OwnSkillInfo[j].SkillLevel;
						break;
					}
				}
				this.m_ShenTongList.transform.Find("ShenTongInfo/ShenTong_" + i.ToString() + "/Level/LevelLabel").GetComponent<UILabel>().text = skillLevel.ToString();
				this.m_ShenTongList.transform.Find("ShenTongInfo/ShenTong_" + i.ToString() + "/Lock").gameObject.SetActive(!owned);
				this.m_ShenTongList.transform.Find("ShenTongInfo/ShenTong_" + i.ToString() + "/Name/NameLabel").GetComponent<UILabel>().text = skillTab.Name;
				this.m_ShenTongList.transform.Find("ShenTongInfo/ShenTong_" + i.ToString() + "/ID").GetComponent<UILabel>().text = skillId.ToString();
				this.m_ShenTongList.transform.Find("ShenTongInfo/ShenTong_" + i.ToString() + "/Select").gameObject.SetActive(false);
				// Select marks the variant that is among the edited setup's active skills.
				for (int k = 0; k < this.vList[this.FangAnNum].ActiveSkill.Count; k++)
				{
					if (this.vList[this.FangAnNum].ActiveSkill[k] == skillId)
					{
						this.m_ShenTongList.transform.Find("ShenTongInfo/ShenTong_" + i.ToString() + "/Select").gameObject.SetActive(true);
					}
				}
				// The variant whose last digit equals FangAnNum + 1 gets the TuiJian marker when
				// it is owned and not selected; variants with any other last digit have it hidden.
				// Example: with FangAnNum 1, ids ending in 2 match.
				if (skillId % 10 == this.FangAnNum + 1)
				{
					if (owned && !this.m_ShenTongList.transform.Find("ShenTongInfo/ShenTong_" + i.ToString() + "/Select").gameObject.activeSelf)
					{
						this.m_ShenTongList.transform.Find("ShenTongInfo/ShenTong_" + i.ToString() + "/TuiJian").gameObject.SetActive(true);
					}
				}
				else
				{
					this.m_ShenTongList.transform.Find("ShenTongInfo/ShenTong_" + i.ToString() + "/TuiJian").gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Plays the UI effect on the slot's Effect child and puts the skill's icon on every sprite
	/// state of its button; an id without a Tab_SkillEx row does nothing.
	/// </summary>
	public void SetSkillEffect(GameObject go, int nSkillID)
	{
		Tab_SkillEx dataById = DataInstance<Tab_SkillEx>.Instance.GetDataById(nSkillID);
		if (dataById == null)
		{
			return;
		}
		EffectManager.Instance.CreateEffect("UIEffect/BG_UI_yaoshoujinengshengji_01", go.transform.Find("Effect").gameObject, 0, "BG_FirstEffect", 2000, null);
		go.transform.Find("SkillIcon").GetComponent<UISprite>().spriteName = dataById.Icon;
		go.transform.Find("SkillIcon").GetComponent<UIButton>().normalSprite = dataById.Icon;
		go.transform.Find("SkillIcon").GetComponent<UIButton>().hoverSprite = dataById.Icon;
		go.transform.Find("SkillIcon").GetComponent<UIButton>().pressedSprite = dataById.Icon;
		go.transform.Find("SkillIcon").GetComponent<UIButton>().disabledSprite = dataById.Icon;
	}

	public void OnClickHelp(GameObject vObj)
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
		// The help text's literal backslash-n sequences are turned into real line breaks before
		// display.
		HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{200001}", new object[0]).Replace("\\n", "\n"), StrDictionary.GetClientDictionaryString("#{200000}", new object[0]), NGUIText.Alignment.Left);
	}

	/// <summary>
	/// Enters star sky mode: shows the list, clears the Select marks on skill_1 to skill_5, hides
	/// the variant column and marks the star sky button.
	/// </summary>
	public void OnStarSkyClick()
	{
		this.m_StarSkyList.SetActive(true);
		for (int i = 0; i < 5; i++)
		{
			this.m_SkillList.transform.Find("skill_" + (i + 1).ToString() + "/Select").gameObject.SetActive(false);
		}
		this.m_ShenTongList.transform.Find("ShenTongInfo").gameObject.SetActive(false);
		this.m_StarSkySkillBtn.transform.Find("Select").gameObject.SetActive(true);
	}

	/// <summary>
	/// Builds one grid entry per Tab_StarSkySkillBase row, reusing the grid's children in order and
	/// cloning m_StarSkySkill when they run out. Each entry is named by the row's Id, which
	/// OnStarSkySkillClick parses. It shows the icon and name from Tab_SkillEx and is unlocked when
	/// the player owns that skill. Children beyond the row count are left as they are.
	/// </summary>
	private void SetStarSkyList()
	{
		Dictionary<int, Tab_StarSkySkillBase>.Enumerator enumerator = DataInstance<Tab_StarSkySkillBase>.Instance.GetData().GetEnumerator();
		int childIndex = 0;
		while (enumerator.MoveNext())
		{
			GameObject skillObj;
			if (childIndex < this.m_StarSkyList.transform.GetChild(0).childCount)
			{
				skillObj = this.m_StarSkyList.transform.GetChild(0).GetChild(childIndex).gameObject;
			}
			else
			{
				skillObj = UnityEngine.Object.Instantiate<GameObject>(this.m_StarSkySkill, this.m_StarSkyList.transform.GetChild(0));
			}
			Tab_SkillEx dataById = DataInstance<Tab_SkillEx>.Instance.GetDataById(enumerator.Current.Value.SkllExId);
			// A row whose skill is missing from Tab_SkillEx stops the build here, so later rows
			// are not drawn and the grid is not repositioned.
			if (dataById == null)
			{
				return;
			}
			skillObj.name = enumerator.Current.Value.Id.ToString();
			skillObj.transform.Find("Select").gameObject.SetActive(false);
			UIManager.SetSprite(skillObj.transform.Find("Icon").GetComponent<UISprite>(), dataById.Icon, null);
			// Lock is set on for each non-matching owned skill and off at the first match; with an
			// empty OwnSkillInfo the Lock is not touched.
			for (int i = 0; i < GameManager.gameManager.PlayerDataPool.OwnSkillInfo.Length; i++)
			{
				if (GameManager.gameManager.PlayerDataPool.OwnSkillInfo[i].SkillId == enumerator.Current.Value.SkllExId)
				{
					skillObj.transform.Find("Lock").gameObject.SetActive(false);
					skillObj.transform.Find("Line/Sprite").gameObject.SetActive(true);
					break;
				}
				skillObj.transform.Find("Lock").gameObject.SetActive(true);
			}
			UIEventListener.Get(skillObj).onClick = new UIEventListener.VoidDelegate(this.OnStarSkySkillClick);
			skillObj.transform.Find("Name/NameLabel").GetComponent<UILabel>().text = dataById.Name;
			skillObj.transform.Find("Level").gameObject.SetActive(false);
			childIndex++;
		}
		enumerator.Dispose();
		// The grid is laid out again and the scroll view reset, so newly cloned entries appear in
		// place.
		this.m_StarSkyList.transform.GetChild(0).GetComponent<UIGrid>().Reposition();
		this.m_StarSkyList.GetComponent<UIScrollView>().ResetPosition();
	}

	private void OnStarSkySkillClick(GameObject go)
	{
		// Sends a request naming the edited setup and the clicked entry's star sky Id; the setup
		// data is not changed here.
		GC_DispatchEventList.GC_SearchFriend_Ret.CG_StarSkyFangAn_Ask askMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_StarSkyFangAn_Ask();
		askMsg.FangAn = this.FangAnNum;
		askMsg.SkillId = int.Parse(go.name);
		NetworkSystem.Instance.SendMessage(askMsg);
	}

	/// <summary>
	/// Handles StarSkyFangAnClick: shows the panel and selects setup i as if its first child were
	/// clicked, since OnClickFangAn moves up to child i. It then opens star sky mode, even when the
	/// setup is locked and OnClickFangAn returned early.
	/// </summary>
	private void StarSkyClick(int i)
	{
		base.SetRootObjActive(true);
		this.OnClickFangAn(this.m_FangAnList.transform.GetChild(i).GetChild(0).gameObject);
		this.OnStarSkyClick();
	}

	/// <summary>
	/// Sets the star sky button icon and marks the grid entry matching the edited setup. The first
	/// star sky row whose SkllExId is among the active skills is used. If none is, skllExId and key
	/// are overwritten on every pass, so they hold the last row enumerated, which is shown instead.
	/// Grid entries are looked up by the dictionary key.
	/// </summary>
	private void SetStarSkyIcon()
	{
		List<int> activeSkill = this.vList[this.FangAnNum].ActiveSkill;
		Dictionary<int, Tab_StarSkySkillBase>.Enumerator enumerator = DataInstance<Tab_StarSkySkillBase>.Instance.GetData().GetEnumerator();
		int skllExId = 0;
		int key = 0;
		bool flag = false;
		while (enumerator.MoveNext())
		{
			if (!flag)
			{
				skllExId = enumerator.Current.Value.SkllExId;
				key = enumerator.Current.Key;
				flag = false;
			}
			for (int i = 0; i < activeSkill.Count; i++)
			{
				if (enumerator.Current.Value.SkllExId == activeSkill[i])
				{
					Tab_SkillEx dataById = DataInstance<Tab_SkillEx>.Instance.GetDataById(activeSkill[i]);
					if (dataById == null)
					{
						// A missing Tab_SkillEx row ends the update without setting anything.
						return;
					}
					UIManager.SetSprite(this.m_StarSkySkillBtn.transform.Find("SkillIcon").GetComponent<UISprite>(), dataById.Icon, null);
					// Select marks are only turned on here; SetStarSkyList turns them off when it
					// rebuilds.
					this.m_StarSkyList.transform.GetChild(0).Find(enumerator.Current.Key + "/Select").gameObject.SetActive(true);
					return;
				}
			}
		}
		enumerator.Dispose();
		Tab_SkillEx fallbackSkillTab = DataInstance<Tab_SkillEx>.Instance.GetDataById(skllExId);
		if (fallbackSkillTab == null)
		{
			return;
		}
		UIManager.SetSprite(this.m_StarSkySkillBtn.transform.Find("SkillIcon").GetComponent<UISprite>(), fallbackSkillTab.Icon, null);
		this.m_StarSkyList.transform.GetChild(0).Find(key + "/Select").gameObject.SetActive(true);
	}
}
