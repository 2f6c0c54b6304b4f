/*
 * Runs one tab of a guild window with three sub-views, the member list, the join applicants and
 * the guild event log, switched by the top buttons. Each view sends a network request and redraws
 * only when the matching result event arrives; those result handlers are registered in
 * HandleOnEnable and removed in HandleOnDisable. The member list is drawn through a recycling
 * wrap-content helper fed from mGuildAllMems, or from SearchList after a name search, and is
 * sorted by the guild manager, then copied in reverse for descending order. Applicants and events
 * are created as child rows under their grids. Awake must run InitVariables before InitInspector,
 * because InitInspector sizes its loop from the array InitVariables creates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Shark;
using UnityEngine;

public class GuildMemberPanel : GuildTabTypeBase
{
	/// <summary>
	/// Current member sort column. Invalid matches no header, so the next OnclickSortBtn treats any
	/// header as a new column and starts in descending order.
	/// </summary>
	private GuildSortCompare.GuildSortType sortType;

	private GameObject m_TopBtns;

	private GameObject m_MemberList;

	private GameObject m_ApplyList;

	private GameObject m_ActivityList;

	private GameObject m_MemGrid;

	private GameObject m_LeftTitle;

	private GameObject m_RightTitle;

	private GameObject m_ToRightArrowForAll;

	private GameObject m_BackLeftArrowForAll;

	private GameObject m_BackBtn;

	private GameObject m_NoneGUildExplain;

	private GameObject m_ImpeachmentBtn;

	private GameObject m_SearchGuildMemberBtn;

	private GameObject m_ApplyGrid;

	private GameObject m_ApplyUnit;

	private GameObject m_ApplyNoneExplain;

	private GameObject m_EventNoneExplain;

	private GameObject m_ApplyChoice;

	private GameObject m_ActivityGrid;

	private GameObject m_ActivityDetails;

	private GameObject mMemberApplyWarningRedPoint;

	private UICustomWrapContent m_FriendWrapContent;

	private UIScrollView m_MemScrollView;

	/// <summary>
	/// Eight slots, filled from inspector entries 23 to 30, each given a GuildMemberItem component.
	/// </summary>
	private GameObject[] m_GuildMemberDetails;

	private UILabel m_BtnName_1;

	private UILabel m_BtnName_2;

	private UILabel m_BtnName_3;

	private UILabel m_SearchGuildMemberName;

	private UISprite m_LeaveGuild;

	/// <summary>
	/// Blocks repeat auto-accept requests. SendSetChoiceMsg clears it, and only a result of 0 in
	/// ShowAutoAcceptGuildResult sets it again.
	/// </summary>
	private bool mAutoSet;

	/// <summary>
	/// When true, GetGuildMem copies the manager's sorted members in reverse order.
	/// </summary>
	private bool isDownSort;

	/// <summary>
	/// Arrow of the last clicked sort header, hidden when a different header is clicked.
	/// </summary>
	private GameObject arrowGameObject;

	/// <summary>
	/// Row whose SelectIcon is on. ShowChangePositionReulst writes the new position label on this
	/// row.
	/// </summary>
	private GameObject mLastClickedGuildMem;

	private GuildMemberUnit mCurGuildData;

	private UIWrapContentHelper m_FriendWrapContentHelper;

	private List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember> SearchList;

	private List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember> mGuildAllMems;

	/// <summary>
	/// Compared with each rendered row index to turn on that row's ClickBG. -1 matches no row,
	/// because row indexes are used as list indexes.
	/// </summary>
	private int mLastClickedIdx;

	/// <summary>
	/// Clip offset and local position of the member scroll view, saved by RefreshGuildMember and
	/// restored by UpdatePos.
	/// </summary>
	private Vector2 offset;

	private Vector3 pos;

	public override void Awake()
	{
		InitVariables();
		InitInspector();
		// Parks the member grid far off-screen until the first member list result moves it into
		// view in ShowGuildMemsReslut.
		m_MemGrid.transform.localPosition = new Vector3(0f, 10000f, 0f);
		m_FriendWrapContentHelper = UIWrapContentHelper.Create(m_FriendWrapContent);
		m_FriendWrapContentHelper.OnRenderEvent = OnRenderWrapContentGuildMem;
		m_FriendWrapContentHelper.SetNoStopSpring(true);
		// Passes the root object's own name, the same name HandleOnEnable checks for
		// ET_OnEnableUI, so the result handlers are registered immediately.
		HandleOnEnable(base.rootObj.name);
		// Start needs the title objects and m_MemberList, which InitInspector has just assigned.
		this.Start();
		// These two listeners stay registered for the panel's whole life and are removed only in
		// Dispose.
		CEventManager.Instance.RegisterEvent<string>(EEventType.ET_OnEnableUI, HandleOnEnable);
		CEventManager.Instance.RegisterEvent<string>(EEventType.ET_OnDisableUI, HandleOnDisable);
	}

	private void InitVariables()
	{
		// The array length drives the binding loop in InitInspector, so it must exist before that
		// runs.
		m_GuildMemberDetails = new GameObject[8];
		sortType = GuildSortCompare.GuildSortType.Invalid;
		SearchList = new List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember>();
		mGuildAllMems = new List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember>();
		mLastClickedIdx = -1;
		mAutoSet = true;
		isDownSort = true;
	}

	private void InitInspector()
	{
		// Every binding below uses a fixed position in the attribute lists. Reordering the
		// inspector entries silently rebinds fields or buttons, and the object list needs at least
		// 31 entries.
		AttributeList attrList = GetAttrList();
		List<GameObject> mLstGameObj = attrList.m_lstGameObj;
		List<UILabel> mLstLabel = attrList.m_lstLabel;
		List<UISprite> mLstSprite = attrList.m_lstSprite;
		List<UITexture> mLstTexture = attrList.m_lstTexture;
		List<UIButton> mLstUIButton = attrList.m_lstUIButton;
		m_TopBtns = mLstGameObj[0];
		m_MemberList = mLstGameObj[1];
		m_ApplyList = mLstGameObj[2];
		m_ActivityList = mLstGameObj[3];
		m_MemGrid = mLstGameObj[4];
		m_LeftTitle = mLstGameObj[5];
		m_RightTitle = mLstGameObj[6];
		m_ToRightArrowForAll = mLstGameObj[7];
		m_BackLeftArrowForAll = mLstGameObj[8];
		m_BackBtn = mLstGameObj[9];
		m_NoneGUildExplain = mLstGameObj[10];
		m_ImpeachmentBtn = mLstGameObj[11];
		m_SearchGuildMemberBtn = mLstGameObj[12];
		m_ApplyGrid = mLstGameObj[13];
		m_ApplyUnit = mLstGameObj[14];
		m_ApplyNoneExplain = mLstGameObj[15];
		m_EventNoneExplain = mLstGameObj[16];
		m_ApplyChoice = mLstGameObj[17];
		m_ActivityGrid = mLstGameObj[18];
		m_ActivityDetails = mLstGameObj[19];
		mMemberApplyWarningRedPoint = mLstGameObj[20];
		m_FriendWrapContent = mLstGameObj[21].GetComponent<UICustomWrapContent>();
		m_MemScrollView = mLstGameObj[22].GetComponent<UIScrollView>();
		for (int i = 0; i < m_GuildMemberDetails.Length; i++)
		{
			// Detail objects start at entry 23, just after the scroll view at entry 22.
			m_GuildMemberDetails[i] = mLstGameObj[23 + i];
			CheckAndAddComp<GuildMemberItem>(m_GuildMemberDetails[i]);
		}
		m_BtnName_1 = mLstLabel[0];
		m_BtnName_2 = mLstLabel[1];
		m_BtnName_3 = mLstLabel[2];
		m_SearchGuildMemberName = mLstLabel[3];
		m_LeaveGuild = mLstSprite[0];
		// Button order 0 to 11 must match the prefab: three tabs, leave, dissolve, guild list,
		// search, back, help, auto-accept, refresh applicants and clear applicants.
		mLstUIButton[0].onClick.Add(new EventDelegate(OnClickGuildMemberBtn));
		mLstUIButton[1].onClick.Add(new EventDelegate(OnClickApplyMemberBtn));
		mLstUIButton[2].onClick.Add(new EventDelegate(OnClickGuildEventBtn));
		mLstUIButton[3].onClick.Add(new EventDelegate(OnClickLeaveGuildBtn));
		mLstUIButton[4].onClick.Add(new EventDelegate(OnClickDissolveBtn));
		mLstUIButton[5].onClick.Add(new EventDelegate(OnClickGuildListBtn));
		mLstUIButton[6].onClick.Add(new EventDelegate(OnClickSearchBtn));
		mLstUIButton[7].onClick.Add(new EventDelegate(OnClickBackListBtn));
		mLstUIButton[8].onClick.Add(new EventDelegate(HelpTipsBtnOnClick));
		mLstUIButton[9].onClick.Add(new EventDelegate(SendSetChoiceMsg));
		mLstUIButton[10].onClick.Add(new EventDelegate(OnClickRefreshApplyListBtn));
		mLstUIButton[11].onClick.Add(new EventDelegate(OnClickClearApplyListBtn));
	}

	private void HandleOnEnable(string str)
	{
		// Each registration here is mirrored in HandleOnDisable with the same event and signature.
		// Changing one without the other leaves a handler attached or firing twice.
		if (IsEqualObjName(str))
		{
			CEventManager.Instance.RegisterEvent<int>(EEventType.ET_GetGuildMemberList, ShowGuildMemsReslut);
			CEventManager.Instance.RegisterEvent<int>(EEventType.ET_GetGuildAnnouncementList, ShowGuildAnnouncementResult);
			CEventManager.Instance.RegisterEvent<int>(EEventType.ET_GetGuildProposers, ShowGuildProposersResult);
			CEventManager.Instance.RegisterEvent<int>(EEventType.ET_ClearGuildProposers, ShowClearProposersResult);
			CEventManager.Instance.RegisterEvent<int>(EEventType.ET_AddPlayerGuild, ShowApplyOkBtnReulst);
			CEventManager.Instance.RegisterEvent<int>(EEventType.ET_RefusePlayerGuild, ShowApplyRefuseBtnReulst);
			CEventManager.Instance.RegisterEvent<int, int, long>(EEventType.ET_ChangePosition, ShowChangePositionReulst);
			CEventManager.Instance.RegisterEvent<int>(EEventType.ET_DelGuildMem, ShowDeleteGuildMemberReulst);
			CEventManager.Instance.RegisterEvent<int>(EEventType.ET_QuitGuild, LeaveGuildResult);
			CEventManager.Instance.RegisterEvent<int, string>(EEventType.ET_LeaveByChief, ChiefLeaveGuildResult);
			CEventManager.Instance.RegisterEvent<int>(EEventType.ET_DisbandGuild, ShowDisbandGuildResult);
			CEventManager.Instance.RegisterEvent<int>(EEventType.ET_AutoAccept, ShowAutoAcceptGuildResult);
			CEventManager.Instance.RegisterEvent<bool>(EEventType.ET_GuildAlert, SetApplyMemberRed);
			CEventManager.Instance.RegisterEvent(EEventType.ET_GuildMemChanged, RefreshMemberDetails);
			CEventManager.Instance.RegisterEvent<GameObject>(EEventType.ET_SetClickedMember, SetClickedMemberGameobject);
		}
	}

	private void HandleOnDisable(string str)
	{
		if (IsEqualObjName(str))
		{
			CEventManager.Instance.UnRegisterEvent<int>(EEventType.ET_GetGuildMemberList, ShowGuildMemsReslut);
			CEventManager.Instance.UnRegisterEvent<int>(EEventType.ET_GetGuildAnnouncementList, ShowGuildAnnouncementResult);
			CEventManager.Instance.UnRegisterEvent<int>(EEventType.ET_GetGuildProposers, ShowGuildProposersResult);
			CEventManager.Instance.UnRegisterEvent<int>(EEventType.ET_ClearGuildProposers, ShowClearProposersResult);
			CEventManager.Instance.UnRegisterEvent<int>(EEventType.ET_AddPlayerGuild, ShowApplyOkBtnReulst);
			CEventManager.Instance.UnRegisterEvent<int>(EEventType.ET_RefusePlayerGuild, ShowApplyRefuseBtnReulst);
			CEventManager.Instance.UnRegisterEvent<int, int, long>(EEventType.ET_ChangePosition, ShowChangePositionReulst);
			CEventManager.Instance.UnRegisterEvent<int>(EEventType.ET_DelGuildMem, ShowDeleteGuildMemberReulst);
			CEventManager.Instance.UnRegisterEvent<int>(EEventType.ET_QuitGuild, LeaveGuildResult);
			CEventManager.Instance.UnRegisterEvent<int, string>(EEventType.ET_LeaveByChief, ChiefLeaveGuildResult);
			CEventManager.Instance.UnRegisterEvent<int>(EEventType.ET_DisbandGuild, ShowDisbandGuildResult);
			CEventManager.Instance.UnRegisterEvent<int>(EEventType.ET_AutoAccept, ShowAutoAcceptGuildResult);
			CEventManager.Instance.UnRegisterEvent<bool>(EEventType.ET_GuildAlert, SetApplyMemberRed);
			CEventManager.Instance.UnRegisterEvent(EEventType.ET_GuildMemChanged, RefreshMemberDetails);
			CEventManager.Instance.UnRegisterEvent<GameObject>(EEventType.ET_SetClickedMember, SetClickedMemberGameobject);
		}
	}

	private void Start()
	{
		// The applicant warning dot is updated only for guild positions below 3. For other
		// positions it keeps its prefab state.
		if (GameManager.Instance.PlayerDataPool.GuildPosition < 3)
		{
			mMemberApplyWarningRedPoint.gameObject.SetActive(GameManager.gameManager.PlayerDataPool.GuildAlert.MemberAlert);
		}
		SetGuildSortTypeEvent();
	}

	private void SetSortTypeClear()
	{
		sortType = GuildSortCompare.GuildSortType.Invalid;
	}

	private void RefreshMemberDetails()
	{
		// If the right-hand column set is showing, the rows are switched back to the left columns
		// before reloading.
		if (!m_LeftTitle.transform.gameObject.activeSelf)
		{
			OnClickBackLeftArrow();
		}
		// Clearing the sort makes the simulated header click in ShowGuildMemsReslut start a fresh
		// descending sort instead of flipping the current direction.
		SetSortTypeClear();
		OnClickGuildMemberBtn();
	}

	private void SetBtnState(int m)
	{
		// Expects four top buttons, each with a SelectIcon child. Only child m is marked, and
		// index 3 is used by OnClickTeamManageBtn.
		for (int i = 0; i < 4; i++)
		{
			if (m == i)
			{
				m_TopBtns.transform.GetChild(i).Find("SelectIcon").gameObject.SetActive(true);
			}
			else
			{
				m_TopBtns.transform.GetChild(i).Find("SelectIcon").gameObject.SetActive(false);
			}
		}
	}

	public void OnClickGuildMemberBtn()
	{
		// The selected tab label gets one color and the other two labels share a second color. The
		// same scheme is repeated in the other two tab handlers.
		m_BtnName_1.color = ixlavo.hotfix.Utils.GetColorByString("1c2832");
		m_BtnName_2.color = ixlavo.hotfix.Utils.GetColorByString("43596b");
		m_BtnName_3.color = ixlavo.hotfix.Utils.GetColorByString("43596b");
		m_MemberList.gameObject.SetActive(true);
		m_ApplyList.gameObject.SetActive(false);
		m_ActivityList.gameObject.SetActive(false);
		SetBtnState(0);
		SetDissoveBtnState();
		// Only sends the request. The list is redrawn when ShowGuildMemsReslut receives result 0.
		SendMemberListMsg();
	}

	public void OnClickApplyMemberBtn()
	{
		m_BtnName_1.color = ixlavo.hotfix.Utils.GetColorByString("43596b");
		m_BtnName_2.color = ixlavo.hotfix.Utils.GetColorByString("1c2832");
		m_BtnName_3.color = ixlavo.hotfix.Utils.GetColorByString("43596b");
		m_MemberList.gameObject.SetActive(false);
		m_ApplyList.gameObject.SetActive(true);
		m_ActivityList.gameObject.SetActive(false);
		SetBtnState(1);
		// Sets the auto-accept checkbox from the current guild before the applicant request goes
		// out.
		SetAutoPass();
		SendApplyListMsg();
		SetSortTypeClear();
	}

	public void OnClickGuildEventBtn()
	{
		m_BtnName_1.color = ixlavo.hotfix.Utils.GetColorByString("43596b");
		m_BtnName_2.color = ixlavo.hotfix.Utils.GetColorByString("43596b");
		m_BtnName_3.color = ixlavo.hotfix.Utils.GetColorByString("1c2832");
		m_MemberList.gameObject.SetActive(false);
		m_ApplyList.gameObject.SetActive(false);
		m_ActivityList.gameObject.SetActive(true);
		SetBtnState(2);
		SendGuildEventListMsg();
		SetSortTypeClear();
	}

	public void OnClickLeaveGuildBtn()
	{
		// Leaving is refused during the guild war activity. After that, position 1 follows the
		// inheritor flow and everyone else gets a confirm box.
		if (ActivityUtils.IsActivityTime(eActivityType.Guild_War))
		{
			MessageTipManager.ShowTips(1623001);
		}
		else if (IsZongZhu())
		{
			// Asks the server for an inheritor. ChiefLeaveGuildResult then opens the confirm box
			// that sends the actual quit.
			SendChiefLevelGuildMsg();
		}
		else
		{
			string strMessage = StrDictionary.GetClientDictionaryString("#{3262}");
			string clientDictionaryString = StrDictionary.GetClientDictionaryString("#{3265}");
			GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
			MessageBoxLogic.OpenOKCancelBox(clientDictionaryString, strMessage, SendLevelGuildMsg);
		}
	}

	public void OnClickDissolveBtn()
	{
		// Checks the position before the activity time. OnClickLeaveGuildBtn checks in the
		// opposite order.
		if (!IsZongZhu())
		{
			MessageTipManager.ShowTips(3223);
		}
		else if (ActivityUtils.IsActivityTime(eActivityType.Guild_War))
		{
			MessageTipManager.ShowTips(1623003);
		}
		else
		{
			string strMessage = StrDictionary.GetClientDictionaryString("#{3231}");
			string clientDictionaryString = StrDictionary.GetClientDictionaryString("#{3232}");
			GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
			MessageBoxLogic.OpenOKCancelBox(clientDictionaryString, strMessage, SendDissolveMsg);
		}
	}

	public void OnClickGuildListBtn()
	{
		UIManager.ShowUI(UIManager.UIType.GuildList, ShowGuildListCall);
	}

	public void OnClickSearchBtn()
	{
		// An empty query shows a tip and leaves the previous results and view unchanged.
		if (m_SearchGuildMemberName.text == null || m_SearchGuildMemberName.text == "")
		{
			MessageTipManager.ShowTips(3213);
			return;
		}
		List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember> onlineGuildMem = GameManager.gameManager.GuildManager.GetOnlineGuildMem();
		List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember> unOnlineGuildMem = GameManager.gameManager.GuildManager.GetUnOnlineGuildMem();
		SearchList.Clear();
		// Matches case-sensitive substrings of CharName. Online matches are added before offline
		// matches, so results keep that grouping. For example, "an" matches "Dan" but not "ANNA".
		for (int i = 0; i < onlineGuildMem.Count; i++)
		{
			if (onlineGuildMem[i].CharName.Contains(m_SearchGuildMemberName.text))
			{
				SearchList.Add(onlineGuildMem[i]);
			}
		}
		for (int j = 0; j < unOnlineGuildMem.Count; j++)
		{
			if (unOnlineGuildMem[j].CharName.Contains(m_SearchGuildMemberName.text))
			{
				SearchList.Add(unOnlineGuildMem[j]);
			}
		}
		ShowSearchGuildMembers();
	}

	public void OnClickBackListBtn()
	{
		m_BackBtn.gameObject.SetActive(false);
		m_SearchGuildMemberBtn.SetActive(true);
		if (m_NoneGUildExplain.gameObject.activeSelf)
		{
			m_NoneGUildExplain.gameObject.SetActive(false);
			m_MemGrid.gameObject.SetActive(true);
		}
		ShowMembersTitle(true);
		// A search replaces the render callback with OnRenderWrapContentFriend2, so the full-list
		// renderer is put back before redrawing.
		m_FriendWrapContentHelper.OnRenderEvent = OnRenderWrapContentGuildMem;
		RefreshGuildMember();
	}

	public void HelpTipsBtnOnClick()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
		string helpText = StrDictionary.GetClientDictionaryString("#{3239}");
		// The dictionary text holds literal backslash-n pairs, which are turned into real line
		// breaks.
		helpText = helpText.Replace("\\n", "\n");
		string title = StrDictionary.GetClientDictionaryString("#{3238}");
		HelpTipsUI.OpenWaitBox(helpText, title);
	}

	public void SendSetChoiceMsg()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
		if (mAutoSet)
		{
			// The request carries only the guild id. The new setting is read back from
			// CurGuild.IsAutoAccept when the result arrives.
			Shark.GC_DispatchEventList.CG_SetGuildAutoAccept cG_SetGuildAutoAccept = new Shark.GC_DispatchEventList.CG_SetGuildAutoAccept();
			cG_SetGuildAutoAccept.GuildId = GameManager.gameManager.PlayerDataPool.GuildId;
			Shark.NetworkSystem.Instance.SendMessage(cG_SetGuildAutoAccept);
			mAutoSet = false;
		}
	}

	public void OnClickRefreshApplyListBtn()
	{
		Shark.GC_DispatchEventList.CG_GetGuildProposers cG_GetGuildProposers = new Shark.GC_DispatchEventList.CG_GetGuildProposers();
		cG_GetGuildProposers.GuildId = GameManager.gameManager.PlayerDataPool.GuildId;
		Shark.NetworkSystem.Instance.SendMessage(cG_GetGuildProposers);
	}

	public void OnClickClearApplyListBtn()
	{
		Shark.GC_DispatchEventList.CG_ClearGuildProposers cG_ClearGuildProposers = new Shark.GC_DispatchEventList.CG_ClearGuildProposers();
		cG_ClearGuildProposers.GuildId = GameManager.gameManager.PlayerDataPool.GuildId;
		Shark.NetworkSystem.Instance.SendMessage(cG_ClearGuildProposers);
	}

	public void OnClickApplyOkBtn(GameObject go)
	{
		Shark.GC_DispatchEventList.CG_AddPlayerGuild cG_AddPlayerGuild = new Shark.GC_DispatchEventList.CG_AddPlayerGuild();
		cG_AddPlayerGuild.GuildId = GameManager.gameManager.PlayerDataPool.GuildId;
		// The button sits at Names/Ok, so its grandparent is the row that LoadApplyPrefeb named
		// after the proposer's CharGuid. long.Parse throws if that name is not numeric.
		cG_AddPlayerGuild.AddedPlayerId = long.Parse(go.transform.parent.parent.name);
		Shark.NetworkSystem.Instance.SendMessage(cG_AddPlayerGuild);
	}

	public void OnClickApplyRefuseBtn(GameObject go)
	{
		Shark.GC_DispatchEventList.CG_RefusePlayerGuild cG_RefusePlayerGuild = new Shark.GC_DispatchEventList.CG_RefusePlayerGuild();
		cG_RefusePlayerGuild.GuildId = GameManager.gameManager.PlayerDataPool.GuildId;
		// Reads the player id from the row name, the same way OnClickApplyOkBtn does.
		cG_RefusePlayerGuild.RefusedPlayerId = long.Parse(go.transform.parent.parent.name);
		Shark.NetworkSystem.Instance.SendMessage(cG_RefusePlayerGuild);
	}

	public void OnclickSortBtn(GameObject go)
	{
		// Header object names are the numeric sort type. Clicking a new header moves the arrow to
		// it and starts descending; clicking the same header flips the direction. For example,
		// with sortType Invalid, clicking "3" sorts descending, and clicking "3" again sorts
		// ascending.
		if (int.Parse(go.name) != (int)sortType)
		{
			if ((bool)arrowGameObject)
			{
				arrowGameObject.gameObject.SetActive(false);
			}
			go.transform.Find("Arrow").gameObject.SetActive(true);
			isDownSort = true;
		}
		else
		{
			isDownSort = !isDownSort;
		}
		if (isDownSort)
		{
			go.transform.Find("Arrow").gameObject.transform.localRotation = default(Quaternion);
		}
		else
		{
			// Rotates the arrow 180 degrees about the z axis to mark ascending order.
			go.transform.Find("Arrow").gameObject.transform.localRotation = new Quaternion(0f, 0f, 1f, 0f);
		}
		sortType = (GuildSortCompare.GuildSortType)int.Parse(go.name);
		RefreshGuildMember();
		// Recorded after the refresh, so the next click on another header can hide this arrow.
		arrowGameObject = go.transform.Find("Arrow").gameObject;
	}

	private void SetDissoveBtnState()
	{
		// IsZongZhu also resets the leave button sprite when the player is not in position 1.
		m_ImpeachmentBtn.gameObject.SetActive(IsZongZhu());
	}

	private void SendMemberListMsg()
	{
		Shark.GC_DispatchEventList.CG_GetAllGuildMembersData cG_GetAllGuildMembersData = new Shark.GC_DispatchEventList.CG_GetAllGuildMembersData();
		cG_GetAllGuildMembersData.GuildId = GameManager.gameManager.PlayerDataPool.GuildId;
		Shark.NetworkSystem.Instance.SendMessage(cG_GetAllGuildMembersData);
	}

	private void SendApplyListMsg()
	{
		Shark.GC_DispatchEventList.CG_GetGuildProposers cG_GetGuildProposers = new Shark.GC_DispatchEventList.CG_GetGuildProposers();
		cG_GetGuildProposers.GuildId = GameManager.gameManager.PlayerDataPool.GuildId;
		Shark.NetworkSystem.Instance.SendMessage(cG_GetGuildProposers);
	}

	private void SetAutoPass()
	{
		long guid = Singleton<ObjManager>.Instance.MainPlayer.GUID;
		int positionInGuild = GameManager.gameManager.GuildManager.GetPositionInGuild(guid);
		Shark.Tab_GuildPermission dataById = Shark.DataInstance<Shark.Tab_GuildPermission>.Instance.GetDataById(positionInGuild);
		// PermissionList[1] for the player's position decides whether the auto-accept checkbox is
		// shown at all. Its tick mirrors the guild's current setting.
		m_ApplyChoice.gameObject.SetActive(dataById.PermissionList[1]);
		if (dataById.PermissionList[1])
		{
			m_ApplyChoice.transform.Find("Sprite").gameObject.SetActive(GameManager.gameManager.GuildManager.CurGuild.IsAutoAccept);
		}
	}

	private void SendGuildEventListMsg()
	{
		Shark.GC_DispatchEventList.CG_GetGuildAnnouncement cG_GetGuildAnnouncement = new Shark.GC_DispatchEventList.CG_GetGuildAnnouncement();
		cG_GetGuildAnnouncement.GuildId = GameManager.gameManager.PlayerDataPool.GuildId;
		Shark.NetworkSystem.Instance.SendMessage(cG_GetGuildAnnouncement);
	}

	public void OnClickTeamManageBtn()
	{
		SetBtnState(3);
	}

	public void OnClickToRightArrow()
	{
		// Switches the columns on every row object in the grid. Because the wrap content reuses
		// its rows, this covers all visible members.
		for (int i = 0; i < m_MemGrid.transform.childCount; i++)
		{
			m_MemGrid.transform.GetChild(i).transform.Find("LeftNames").gameObject.SetActive(false);
			m_MemGrid.transform.GetChild(i).transform.Find("jobIcon").gameObject.SetActive(false);
			m_MemGrid.transform.GetChild(i).transform.Find("RightNames").gameObject.SetActive(true);
		}
		ShowMembersTitle(false);
		SetArrow(false);
	}

	public void OnClickBackLeftArrow()
	{
		for (int i = 0; i < m_MemGrid.transform.childCount; i++)
		{
			m_MemGrid.transform.GetChild(i).transform.Find("LeftNames").gameObject.SetActive(true);
			m_MemGrid.transform.GetChild(i).transform.Find("jobIcon").gameObject.SetActive(true);
			m_MemGrid.transform.GetChild(i).transform.Find("RightNames").gameObject.SetActive(false);
		}
		ShowMembersTitle(true);
		SetArrow(true);
	}

	private void SetArrow(bool whichArrow)
	{
		m_ToRightArrowForAll.gameObject.SetActive(whichArrow);
		m_BackLeftArrowForAll.gameObject.SetActive(!whichArrow);
	}

	private void ShowMembersTitle(bool showLeft)
	{
		m_LeftTitle.gameObject.SetActive(showLeft);
		m_RightTitle.gameObject.SetActive(!showLeft);
	}

	private void OnRenderWrapContentGuildMem(GameObject gameObj, int idx)
	{
		if (mGuildAllMems.Count <= 0)
		{
			return;
		}
		// Writes the row index into the hidden Idx label, then parses it back to compare with the
		// last clicked index.
		gameObj.transform.Find("Idx").GetComponent<UILabel>().text = idx.ToString();
		if (mLastClickedIdx == int.Parse(gameObj.transform.Find("Idx").GetComponent<UILabel>().text))
		{
			gameObj.transform.Find("ClickBG").gameObject.SetActive(true);
		}
		Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember structTemp = mGuildAllMems[idx];
		// Naming the row after CharGuid lets ShowChangePositionReulst find a member's row with
		// m_MemGrid.transform.Find.
		gameObj.name = mGuildAllMems[idx].CharGuid.ToString();
		GuildMemberItem guildMemberItem = CheckAndAddComp<GuildMemberItem>(gameObj);
		guildMemberItem.SetGuildListItem(structTemp);
	}

	private void GetGuildMem()
	{
		mGuildAllMems.Clear();
		// Sorts the manager's own member list in place, then copies it. For example, a sorted list
		// [A, B, C] becomes [C, B, A] when isDownSort is true.
		GameManager.gameManager.GuildManager.SortGuildMemberByType(sortType);
		if (isDownSort)
		{
			for (int i = GameManager.gameManager.GuildManager.m_GuildContainerForMem.GuildMembers.Count - 1; i >= 0; i--)
			{
				mGuildAllMems.Add(GameManager.gameManager.GuildManager.m_GuildContainerForMem.GuildMembers[i]);
			}
			return;
		}
		for (int i = 0; i < GameManager.gameManager.GuildManager.m_GuildContainerForMem.GuildMembers.Count; i++)
		{
			mGuildAllMems.Add(GameManager.gameManager.GuildManager.m_GuildContainerForMem.GuildMembers[i]);
		}
	}

	public void RefreshGuildMember(bool resetPosition = true)
	{
		// Saves the scroll state before the reset below moves the view back to the start.
		offset = m_MemScrollView.GetComponent<UIPanel>().clipOffset;
		pos = m_MemScrollView.transform.localPosition;
		GetGuildMem();
		m_FriendWrapContentHelper.ResetScroll();
		m_FriendWrapContentHelper.Refresh(mGuildAllMems.Count);
		m_FriendWrapContentHelper.SetRestrictWithinPanel(true);
		m_MemScrollView.ResetPosition();
		// With the default true, the list stays scrolled to the top. Callers that edit rows in
		// place pass false so UpdatePos can restore the saved position.
		if (resetPosition)
		{
			return;
		}
		AddAndProcessCoroutine(UpdatePos());
	}

	private IEnumerator UpdatePos()
	{
		// Springs toward the saved position, then after the frame sets the offset and position
		// directly, so the view ends exactly where it was.
		SpringPanel.Begin(m_MemScrollView.gameObject, pos, 10f);
		yield return new WaitForEndOfFrame();
		m_MemScrollView.GetComponent<UIPanel>().clipOffset = offset;
		m_MemScrollView.transform.localPosition = pos;
	}

	private void ShowGuildMemsReslut(int result)
	{
		if (result == 0)
		{
			// Moves the grid from its parked position into view and rebuilds the helper with the
			// full-list renderer, which also undoes any search view.
			m_MemGrid.transform.localPosition = new Vector3(-419.6f, 70f, 0f);
			m_FriendWrapContentHelper = UIWrapContentHelper.Create(m_FriendWrapContent);
			m_FriendWrapContentHelper.OnRenderEvent = OnRenderWrapContentGuildMem;
			m_FriendWrapContentHelper.SetNoStopSpring(true);
			if (m_BackBtn.gameObject.activeSelf)
			{
				m_BackBtn.gameObject.SetActive(false);
				m_SearchGuildMemberBtn.SetActive(true);
			}
			// Simulates a click on left header 7, which sorts the list and calls
			// RefreshGuildMember. If sortType is already 7, the click flips the direction instead.
			OnclickSortBtn(m_LeftTitle.transform.GetChild(7).gameObject);
		}
		else if (result == 65)
		{
			MessageTipManager.ShowTips(3203);
		}
	}

	private string GetPositionName(int position, int groupId)
	{
		// Returns null when the permission table has no row for the position.
		string positionName = null;
		Shark.Tab_GuildPermission dataById = Shark.DataInstance<Shark.Tab_GuildPermission>.Instance.GetDataById(position);
		if (dataById == null)
		{
			UnityEngine.Debug.LogError("未找到，职位是否正确");
			return positionName;
		}
		positionName = dataById.Name;
		// Positions 4 and 5 get a group prefix: the first dictionary string, then groupId, then
		// the second string, then the table name. For example, groupId 2 gives first string + "2"
		// + second string + the name.
		if (position == 5 || position == 4)
		{
			positionName = StrDictionary.GetClientDictionaryString("#{1663089}") + groupId + StrDictionary.GetClientDictionaryString("#{1663090}") + positionName;
		}
		return positionName;
	}

	private string GetRealmName(int bigLevel, int smallLevel)
	{
		// Returns null when no realm data exists for the big level.
		string realmName = null;
		Shark.Tab_AdvancedBase advancedDataByLevel = RealmData.GetAdvancedDataByLevel((Shark.eBigLevel)bigLevel);
		if (advancedDataByLevel == null)
		{
			UnityEngine.Debug.LogError("未能成功获取境界名字");
			return realmName;
		}
		return advancedDataByLevel.Name;
	}

	private void ShowSearchGuildMembers()
	{
		m_BackBtn.gameObject.SetActive(true);
		m_SearchGuildMemberBtn.SetActive(false);
		// With no matches, the grid is hidden and an explanation is shown. The back button stays
		// visible so the user can return to the full list.
		if (SearchList.Count == 0)
		{
			m_NoneGUildExplain.gameObject.SetActive(true);
			m_MemGrid.gameObject.SetActive(false);
			return;
		}
		ShowMembersTitle(true);
		m_NoneGUildExplain.gameObject.SetActive(false);
		m_MemGrid.gameObject.SetActive(true);
		// A new helper is created with the search renderer, so row indexes refer to SearchList.
		m_FriendWrapContentHelper = UIWrapContentHelper.Create(m_FriendWrapContent);
		m_FriendWrapContentHelper.OnRenderEvent = OnRenderWrapContentFriend2;
		m_FriendWrapContentHelper.SetNoStopSpring(true);
		m_FriendWrapContentHelper.ResetScroll();
		m_FriendWrapContentHelper.Refresh(SearchList.Count);
		m_FriendWrapContentHelper.SetRestrictWithinPanel(true);
		m_MemGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}

	private void OnRenderWrapContentFriend2(GameObject gameObj, int idx)
	{
		// Same row setup as OnRenderWrapContentGuildMem, but the data comes from SearchList.
		if (SearchList.Count <= 0)
		{
			return;
		}
		gameObj.transform.Find("Idx").GetComponent<UILabel>().text = idx.ToString();
		if (mLastClickedIdx == int.Parse(gameObj.transform.Find("Idx").GetComponent<UILabel>().text))
		{
			gameObj.transform.Find("ClickBG").gameObject.SetActive(true);
		}
		Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember structTemp = SearchList[idx];
		gameObj.name = SearchList[idx].CharGuid.ToString();
		GuildMemberItem guildMemberItem = CheckAndAddComp<GuildMemberItem>(gameObj);
		guildMemberItem.SetGuildListItem(structTemp);
	}

	private void ShowGuildProposersResult(int result)
	{
		if (result == 0)
		{
			// Passes false so the applicant list keeps its scroll position.
			RefreshGuildProposers(false);
		}
	}

	private void RefreshGuildProposers(bool resetPosition = true)
	{
		if (m_ApplyGrid.transform.childCount != 0)
		{
			// Every row is destroyed and rebuilt from the manager's proposer list. When the list
			// is empty, only the explanation shows.
			NGUITools.DestroyChildren(m_ApplyGrid.transform);
		}
		List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildProposer> guildProposer = GameManager.gameManager.GuildManager.GetGuildProposer();
		if (guildProposer.Count == 0)
		{
			m_ApplyNoneExplain.gameObject.SetActive(true);
			return;
		}
		m_ApplyNoneExplain.gameObject.SetActive(false);
		for (int i = 0; i < guildProposer.Count; i++)
		{
			LoadApplyPrefeb(guildProposer[i], i);
		}
		m_ApplyGrid.transform.GetComponent<UIGrid>().Reposition();
		if (resetPosition)
		{
			m_ApplyGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		}
	}

	private void ShowClearProposersResult(int result)
	{
		// Shows a tip for each known result code. Codes not listed show nothing and the list is
		// not redrawn here.
		if (result == 0)
		{
			MessageTipManager.ShowTips(3200);
		}
		if (result == 65)
		{
			MessageTipManager.ShowTips(3203);
		}
		if (result == 59)
		{
			MessageTipManager.ShowTips(3205);
		}
		if (result == 66)
		{
			MessageTipManager.ShowTips(3212);
		}
	}

	private void ShowGuildAnnouncementResult(int result)
	{
		if (result == 0)
		{
			List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildAnnouncement> guildAnnouncement = GameManager.gameManager.GuildManager.GetGuildAnnouncement();
			// Old rows are destroyed only when the new list is non-empty.
			if (guildAnnouncement.Count != 0)
			{
				if (m_ActivityGrid.transform.childCount != 0)
				{
					NGUITools.DestroyChildren(m_ActivityGrid.transform);
				}
				m_EventNoneExplain.gameObject.SetActive(false);
				// Rows are added from the last entry to the first. Each keeps its original index
				// j, so the striping follows the list index rather than the on-screen order.
				for (int i = guildAnnouncement.Count - 1; i >= 0; i--)
				{
					LoadActivityPrefeb(guildAnnouncement[i], i);
				}
				m_ActivityGrid.GetComponent<UIGrid>().Reposition();
			}
			else
			{
				m_EventNoneExplain.gameObject.SetActive(true);
			}
		}
		if (result == 65)
		{
			MessageTipManager.ShowTips(3203);
		}
	}

	private void LoadApplyPrefeb(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildProposer proposer, int j)
	{
		GameObject applyItem = NGUITools.AddChild(m_ApplyGrid, m_ApplyUnit);
		applyItem.name = proposer.CharGuid.ToString();
		applyItem.transform.Find("Names/jobIcon").GetComponent<UISprite>().spriteName = GuildChooseTabUI.GetMenPaiIconName(proposer.MenPai, true);
		applyItem.transform.Find("Names/Name").GetComponent<UILabel>().text = proposer.CharName;
		CheckAndAddComp<GuildApplyItem>(applyItem);
		// Pads the realm number to two digits for the sprite name. For example, level 7 gives
		// "JJ07" and level 12 gives "JJ12".
		if (proposer.RealmBigLevel < 10)
		{
			applyItem.transform.Find("Names/RealmIcon").GetComponent<UISprite>().spriteName = "JJ0" + proposer.RealmBigLevel;
		}
		else
		{
			applyItem.transform.Find("Names/RealmIcon").GetComponent<UISprite>().spriteName = "JJ" + proposer.RealmBigLevel;
		}
		applyItem.transform.Find("Names/Level").GetComponent<UILabel>().text = ixlavo.hotfix.Utils.GetLvlString(proposer.CharLevel, true);
		// The class name is looked up from the sum of MenPai and ChangeJobLevel.
		applyItem.transform.Find("Names/MenPai").GetComponent<UILabel>().text = GuildManager.GetMenPaiName(proposer.MenPai + proposer.ChangeJobLevel);
		// Shows CharGuid in uppercase hexadecimal. For example, 255 is shown as "FF".
		applyItem.transform.Find("Names/ID").GetComponent<UILabel>().text = string.Format("{0:X}", proposer.CharGuid);
		UIEventListener.Get(applyItem.transform.Find("Names/Ok").gameObject).onClick = OnClickApplyOkBtn;
		UIEventListener.Get(applyItem.transform.Find("Names/Refuse").gameObject).onClick = OnClickApplyRefuseBtn;
		// Even indexes show BGEven here. LoadActivityPrefeb uses the opposite pairing.
		if (j % 2 == 0)
		{
			applyItem.transform.Find("BGOdd").gameObject.SetActive(false);
			applyItem.transform.Find("BGEven").gameObject.SetActive(true);
		}
		else
		{
			applyItem.transform.Find("BGOdd").gameObject.SetActive(true);
			applyItem.transform.Find("BGEven").gameObject.SetActive(false);
		}
	}

	private void LoadActivityPrefeb(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildAnnouncement announcement, int j)
	{
		GameObject eventItem = NGUITools.AddChild(m_ActivityGrid, m_ActivityDetails);
		// Treats Time as DateTime ticks and shows only the date part.
		DateTime dateTime = new DateTime(announcement.Time);
		eventItem.transform.Find("Time").GetComponent<UILabel>().text = dateTime.ToString("yyyy-MM-dd");
		// EventType picks the message template. Types 3 and 4 pass the two names in opposite
		// orders. Types 8 and 10 show Content directly after a fixed color tag. Types not listed
		// leave the Detail label as it is in the prefab.
		switch (announcement.EventType)
		{
		case 1:
			eventItem.transform.Find("Detail").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1620002}", announcement.MemberNameOne);
			break;
		case 2:
			eventItem.transform.Find("Detail").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1620003}", announcement.MemberNameOne);
			break;
		case 3:
			eventItem.transform.Find("Detail").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1620004}", announcement.MemberNameOne, announcement.MemberNameTwo);
			break;
		case 4:
			eventItem.transform.Find("Detail").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1620005}", announcement.MemberNameTwo, announcement.MemberNameOne);
			break;
		case 6:
			eventItem.transform.Find("Detail").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1620006}", announcement.MemberNameOne, announcement.MemberNameTwo, announcement.Reason);
			break;
		case 5:
			eventItem.transform.Find("Detail").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1620007}", announcement.MemberNameOne);
			break;
		case 8:
			eventItem.transform.Find("Detail").GetComponent<UILabel>().text = "[7d4012]" + announcement.Content;
			break;
		case 9:
			eventItem.transform.Find("Detail").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1620008}", announcement.MemberNameOne);
			break;
		case 10:
			eventItem.transform.Find("Detail").GetComponent<UILabel>().text = "[7d4012]" + announcement.Content;
			break;
		case 13:
		{
			// Content is parsed as an index into the quality color table, and "[-]" closes that
			// color after the first name. int.Parse throws if Content is not numeric.
			string color = ColorManager.ItemQualityColor[int.Parse(announcement.Content)];
			eventItem.transform.Find("Detail").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1620009}", color + announcement.MemberNameOne + "[-]", announcement.MemberNameTwo);
			break;
		}
		case 14:
			eventItem.transform.Find("Detail").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1620010}", announcement.MemberNameOne, announcement.MemberNameTwo);
			break;
		}
		if (j % 2 == 0)
		{
			eventItem.transform.Find("BGOdd").gameObject.SetActive(true);
			eventItem.transform.Find("BGEven").gameObject.SetActive(false);
		}
		else
		{
			eventItem.transform.Find("BGOdd").gameObject.SetActive(false);
			eventItem.transform.Find("BGEven").gameObject.SetActive(true);
		}
	}

	private void SetClickedMemberGameobject(GameObject curClickedMember)
	{
		// Turns off the previous row's SelectIcon only when a different row is clicked. Clicking
		// the same row again keeps it selected.
		if (curClickedMember != mLastClickedGuildMem && mLastClickedGuildMem != null)
		{
			mLastClickedGuildMem.transform.Find("SelectIcon").gameObject.SetActive(false);
		}
		mLastClickedGuildMem = curClickedMember;
	}

	private void ShowApplyOkBtnReulst(int resultType)
	{
		if (resultType == 0)
		{
			// Redraws the applicants without scrolling. Every check below is a separate if, but
			// only one code can match.
			RefreshGuildProposers(false);
		}
		if (resultType == 105)
		{
			MessageTipManager.ShowTips(3240);
		}
		if (resultType == 65)
		{
			MessageTipManager.ShowTips(3203);
		}
		if (resultType == 60)
		{
			MessageTipManager.ShowTips(3206);
		}
		if (resultType == 59)
		{
			MessageTipManager.ShowTips(3205);
		}
		if (resultType == 66)
		{
			MessageTipManager.ShowTips(3212);
		}
	}

	private void SetApplyMemberRed(bool show)
	{
		// Uses the same position gate as Start.
		if (GameManager.Instance.PlayerDataPool.GuildPosition < 3)
		{
			mMemberApplyWarningRedPoint.gameObject.SetActive(show);
		}
	}

	private void ShowApplyRefuseBtnReulst(int resultType)
	{
		if (resultType == 0)
		{
			RefreshGuildProposers(false);
		}
		if (resultType == 65)
		{
			MessageTipManager.ShowTips(3203);
		}
		if (resultType == 59)
		{
			MessageTipManager.ShowTips(3205);
		}
	}

	private void ShowChangePositionReulst(int resultType, int changePosition, long downPlayerId)
	{
		if (resultType == 0)
		{
			// The tip and the instant label updates happen only when a row has been clicked. The
			// refresh below runs either way.
			if (mLastClickedGuildMem != null)
			{
				MessageTipManager.ShowTips(3200);
				mLastClickedGuildMem.transform.Find("LeftNames/Position").GetComponent<UILabel>().text = GetPositionName(changePosition, 0);
				// A downPlayerId of 0 means nobody was moved down. Otherwise that member's row is
				// found by its CharGuid name and relabelled as position 6.
				Transform downPosition = (downPlayerId != 0) ? m_MemGrid.transform.Find(downPlayerId + "/LeftNames/Position") : null;
				if (downPosition != null)
				{
					downPosition.GetComponent<UILabel>().text = GetPositionName(6, 0);
				}
			}
			// The player's own position may have changed, so the visibility of the impeachment
			// button is checked again.
			SetDissoveBtnState();
			RefreshGuildMember(false);
		}
		if (resultType == 65)
		{
			MessageTipManager.ShowTips(3203);
		}
		if (resultType == 66)
		{
			MessageTipManager.ShowTips(3204);
		}
		if (resultType == 59)
		{
			MessageTipManager.ShowTips(3205);
		}
		if (resultType == 68)
		{
			MessageTipManager.ShowTips(3235);
		}
	}

	private void ShowDeleteGuildMemberReulst(int resultType)
	{
		if (resultType == 0)
		{
			// Reloads the members while keeping the current scroll position.
			RefreshGuildMember(false);
		}
		if (resultType == 65)
		{
			MessageTipManager.ShowTips(3203);
		}
		if (resultType == 66)
		{
			MessageTipManager.ShowTips(3204);
		}
		if (resultType == 59)
		{
			MessageTipManager.ShowTips(3205);
		}
		if (resultType == 61)
		{
			MessageTipManager.ShowTips(3234);
		}
		if (resultType == 152)
		{
			MessageTipManager.ShowTips(1623002);
		}
	}

	private void SendLevelGuildMsg()
	{
		// Also used as the confirm callback in ChiefLeaveGuildResult, so both leave paths end with
		// this quit request.
		Shark.GC_DispatchEventList.CG_QuitGuild cG_QuitGuild = new Shark.GC_DispatchEventList.CG_QuitGuild();
		cG_QuitGuild.GuildId = GameManager.gameManager.PlayerDataPool.GuildId;
		Shark.NetworkSystem.Instance.SendMessage(cG_QuitGuild);
	}

	private void SendChiefLevelGuildMsg()
	{
		Shark.GC_DispatchEventList.CG_GetGuildInheritor cG_GetGuildInheritor = new Shark.GC_DispatchEventList.CG_GetGuildInheritor();
		cG_GetGuildInheritor.GuildId = GameManager.gameManager.PlayerDataPool.GuildId;
		Shark.NetworkSystem.Instance.SendMessage(cG_GetGuildInheritor);
	}

	private bool IsZongZhu()
	{
		bool result = false;
		long guid = Singleton<ObjManager>.Instance.MainPlayer.GUID;
		// Position 1 in the guild is the only one that returns true.
		if (GameManager.gameManager.GuildManager.GetPositionInGuild(guid) == 1)
		{
			result = true;
		}
		if (!result)
		{
			// Side effect: every call that returns false resets the leave button sprite, including
			// calls from click handlers.
			UIManager.SetSprite(m_LeaveGuild, "1_public_btne_2");
			m_LeaveGuild.GetComponent<UIButton>().normalSprite = "1_public_btne_2";
		}
		return result;
	}

	private void SendDissolveMsg()
	{
		Shark.GC_DispatchEventList.CG_DisbandGuild cG_DisbandGuild = new Shark.GC_DispatchEventList.CG_DisbandGuild();
		cG_DisbandGuild.GuildId = GameManager.gameManager.PlayerDataPool.GuildId;
		Shark.NetworkSystem.Instance.SendMessage(cG_DisbandGuild);
	}

	private void SetGuildSortTypeEvent()
	{
		// The member list's "Title/0" and every child of both title rows sort on click. All of
		// these names must parse as integers in OnclickSortBtn.
		UIEventListener.Get(m_MemberList.transform.Find("Title/0").gameObject).onClick = OnclickSortBtn;
		for (int i = 0; i < m_LeftTitle.transform.childCount; i++)
		{
			UIEventListener.Get(m_LeftTitle.transform.GetChild(i).gameObject).onClick = OnclickSortBtn;
		}
		for (int j = 0; j < m_RightTitle.transform.childCount; j++)
		{
			UIEventListener.Get(m_RightTitle.transform.GetChild(j).gameObject).onClick = OnclickSortBtn;
		}
	}

	private void ShowGuildListCall(bool mSync, object[] mPram)
	{
		// Runs after the guild list UI is shown: it requests all guild data and then signals that
		// list to refresh.
		GameManager.gameManager.GuildManager.GetAllGuildDataMsg();
		CEventManager.Instance.FireEvent(EEventType.ET_StartRefresh);
	}

	private void LeaveGuildResult(int resultType)
	{
		if (resultType == 0)
		{
			MessageTipManager.ShowTips(3200);
			// After a successful leave, the guild info window is closed.
			UIManager.CloseUI(UIManager.UIType.GuildInfo);
		}
		if (resultType == 65)
		{
			MessageTipManager.ShowTips(3203);
		}
		if (resultType == 66)
		{
			MessageTipManager.ShowTips(3204);
		}
		if (resultType == 59)
		{
			MessageTipManager.ShowTips(3298);
		}
		if (resultType == 151)
		{
			MessageTipManager.ShowTips(1623001);
		}
	}

	private void ChiefLeaveGuildResult(int resultType, string name)
	{
		if (resultType == 0)
		{
			string pSureLabel = StrDictionary.GetClientDictionaryString("#{3250}");
			// name is inserted into the confirm text. Confirming sends the ordinary quit request.
			MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{3251}", name), pSureLabel, SendLevelGuildMsg);
		}
		if (resultType == 65)
		{
			MessageTipManager.ShowTips(3203);
		}
		if (resultType == 66)
		{
			MessageTipManager.ShowTips(3204);
		}
		if (resultType == 59)
		{
			MessageTipManager.ShowTips(3205);
		}
		if (resultType == 63)
		{
			MessageTipManager.ShowTips(3252);
		}
	}

	private void ShowDisbandGuildResult(int resultType)
	{
		if (resultType == 0)
		{
			// The success tip is built by joining two dictionary strings, and ET_BackGuild is
			// fired afterwards.
			CEventManager.Instance.FireEvent(EEventType.ET_ShowTips, StrDictionary.GetClientDictionaryString("#{3231}") + StrDictionary.GetClientDictionaryString("#{3200}"));
			CEventManager.Instance.FireEvent(EEventType.ET_BackGuild);
		}
		if (resultType == 65)
		{
			MessageTipManager.ShowTips(3203);
		}
		if (resultType == 66)
		{
			MessageTipManager.ShowTips(3204);
		}
		if (resultType == 59)
		{
			MessageTipManager.ShowTips(3205);
		}
		if (resultType == 153)
		{
			MessageTipManager.ShowTips(1623003);
		}
	}

	private void ShowAutoAcceptGuildResult(int resultType)
	{
		if (resultType == 0)
		{
			// Only success updates the tick and unlocks SendSetChoiceMsg. For error codes mAutoSet
			// stays false.
			m_ApplyChoice.transform.Find("Sprite").gameObject.SetActive(GameManager.gameManager.GuildManager.CurGuild.IsAutoAccept);
			mAutoSet = true;
		}
		if (resultType == 65)
		{
			MessageTipManager.ShowTips(3203);
		}
		if (resultType == 66)
		{
			MessageTipManager.ShowTips(3204);
		}
		if (resultType == 59)
		{
			MessageTipManager.ShowTips(3205);
		}
	}

	public override void Dispose()
	{
		// Removes the result handlers through the same name check used when they were added, then
		// the two listeners added in Awake.
		HandleOnDisable(base.rootObj.name);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_OnEnableUI, HandleOnEnable);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_OnDisableUI, HandleOnDisable);
	}
}
