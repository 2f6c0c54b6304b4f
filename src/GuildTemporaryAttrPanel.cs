/*
 * Drives a guild panel with three tabs that share one window: a list of temporary-attribute
 * requests that members can donate to, a grid for choosing and sending new requests, and a member
 * donation ranking. Each tab button hides the other two views, marks its own SelectIcon and asks
 * the server for data through NetworkSystem. Replies arrive as CEventManager events whose handlers
 * rebuild the rows. Those result handlers are registered only while a panel with this root's name
 * is enabled, and Dispose removes them. Request rows keep their item id, player id and name in
 * hidden labels, which the click handlers read back.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Games.Item;
using Games.Mission;
using Shark;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;
using Games.ImpactModle;

public class GuildTemporaryAttrPanel : ComponentBase
{
	public GameObject m_TopBtns;
	public GameObject m_RequestListBtn;
	public GameObject m_StartRequestBtn;
	public GameObject m_PlayCharacterStatisticsBtn;

	public GameObject m_RequestList;
	public GameObject m_RequestListGrid;
	public GameObject m_RequestListUnit;

	public GameObject m_StartRequestList;
	public GameObject m_StartRequestGrid;
	public GameObject m_StartRequestUnit;

	public GameObject m_MemberList;
	public GameObject m_PlayCharacterStatisticsGrid;

	public GameObject m_NoneGuildExplain;

	public UILabel m_ReleaseTimeDesc;

	/// <summary>
	/// Table ids (1-based) of the rows ticked in the start-request grid, sent as one batch by
	/// SendStartRequestMes; an id is added only while its ChooseIcon is off, so it appears at most
	/// once.
	/// </summary>
	private List<int> mStartRequestList = new List<int>();
	/// <summary>
	/// Copy of the last successful ranking reply, sorted by donation; the wrap content's render
	/// callback indexes into it by row.
	/// </summary>
	private List<GC_SearchFriend_Ret.SMDGuildMember> mGuildAllPlayCharacterStatisticsMems = new List<GC_SearchFriend_Ret.SMDGuildMember>();

	/// <summary>
	/// The top button that last switched tabs; clicking it again does nothing, so data is not
	/// re-requested for the open tab.
	/// </summary>
	private GameObject mLastClickedTopBtn = null;

	public UICustomWrapContent m_GuildTAWrapContent = null;
	private UIWrapContentHelper m_GuildTAWrapContentHelper = null;

	public override void Awake()
	{
		//避免最上面的三个Button无法控制
		m_PlayCharacterStatisticsGrid.transform.localPosition = new Vector3(0, 10000, 0);

		// The helper calls OnRenderWrapContentGuildMem whenever a ranking row becomes visible,
		// instead of one object being built per member.
		m_GuildTAWrapContentHelper = UIWrapContentHelper.Create(m_GuildTAWrapContent);
		m_GuildTAWrapContentHelper.OnRenderEvent = OnRenderWrapContentGuildMem;

		// Registers the result handlers now, because the panel may already be active before any
		// OnPanelEnable event for it is fired.
		HandleOnEnable(rootObj.name);
		// Opens the request-list tab, which also sends the first request-list query.
		Start();
		CEventManager.Instance.RegisterEvent<string>(EEventType.OnPanelEnable, HandleOnEnable);
		CEventManager.Instance.RegisterEvent<string>(EEventType.OnPanelDisable, HandleOnDisable);
	}

	//OnPanelEnable and OnPanelDisable Event
	private void HandleOnEnable(string str)
	{
		// Enable and disable events are broadcast for every panel; only those carrying this
		// panel's root name may add or remove the handlers.
		if (!IsEqualObjName(str))
			return;

		CEventManager.Instance.RegisterEvent<int, List<GC_SearchFriend_Ret.SMDOpenTemporaryIncantationUI>>(EEventType.ShowRequestListResult, ShowRequestListResult);
		CEventManager.Instance.RegisterEvent<int, List<GC_SearchFriend_Ret.SMDOpenTemporaryIncantationUI>, int, int>(EEventType.ShowDonateResult, ShowDonateResult);

		CEventManager.Instance.RegisterEvent<int>(EEventType.ShowStartRequestResult, ShowStartRequestResult);
		CEventManager.Instance.RegisterEvent<int, List<GC_SearchFriend_Ret.SMDGuildMember>>(EEventType.ShowPlayCharacterStatisticsResult, ShowPlayCharacterStatisticsResult);
	}
	//OnPanelDisable Event
	private void HandleOnDisable(string str)
	{
		if (!IsEqualObjName(str))
			return;

		CEventManager.Instance.UnRegisterEvent<int, List<GC_SearchFriend_Ret.SMDOpenTemporaryIncantationUI>>(EEventType.ShowRequestListResult, ShowRequestListResult);
		CEventManager.Instance.UnRegisterEvent<int, List<GC_SearchFriend_Ret.SMDOpenTemporaryIncantationUI>, int, int>(EEventType.ShowDonateResult, ShowDonateResult);

		CEventManager.Instance.UnRegisterEvent<int>(EEventType.ShowStartRequestResult, ShowStartRequestResult);
		CEventManager.Instance.UnRegisterEvent<int, List<GC_SearchFriend_Ret.SMDGuildMember>>(EEventType.ShowPlayCharacterStatisticsResult, ShowPlayCharacterStatisticsResult);
	}

	void Start() 
	{
		OnClickTopRequestListBtn(m_RequestListBtn);
	}

	/// <summary>
	/// Maps quality 1 to 6 onto a border sprite name, e.g. 3 gives "common_border_3"; 0, negative
	/// values or 7 and above give an empty string.
	/// </summary>
	public string GetItemQualityContent(int nQuality)
	{
		string qualityColor = string.Empty; 
		if (nQuality > 0 && nQuality < 7)
		{
			qualityColor = "common_border_" + nQuality;	
		}
		return qualityColor;
	}

	///////////////////////////Top Btn Event ///////////////////////////

	public void OnClickTopRequestListBtn(GameObject go)
	{
		// Also reached from Start and ShowDonateResult with m_RequestListBtn; when that tab is
		// already the last one selected, the call returns at once.
		if (mLastClickedTopBtn == go)
			return;

		m_RequestList.gameObject.SetActive(true);
		m_StartRequestList.gameObject.SetActive(false);
		m_MemberList.gameObject.SetActive(false);

		SetBtnState(0);
		SendRequestListMes();
		mLastClickedTopBtn = go;
	}

	public void OnClickTopStartRequestBtn(GameObject go)
	{
		if (mLastClickedTopBtn == go)
			return;

		// Rows are rebuilt below, so any earlier selection is dropped to keep the list in step
		// with the fresh ChooseIcon states.
		mStartRequestList.Clear();

		m_RequestList.gameObject.SetActive(false);
		m_StartRequestList.gameObject.SetActive(true);
		m_MemberList.gameObject.SetActive(false);

		SetBtnState(1);
		ShowStartRequestList();
		SetRequestTimeDesc();

		mLastClickedTopBtn = go;
	}

	public void OnClickTopPlayCharacterStatisticsBtn(GameObject go)
	{
		if (mLastClickedTopBtn == go)
			return;
		m_RequestList.gameObject.SetActive(false);
		m_StartRequestList.gameObject.SetActive(false);
		m_MemberList.gameObject.SetActive(true);

		SetBtnState(2);
		SendPlayCharacterStatisticsMsg();
		mLastClickedTopBtn = go;
	}

	/// <summary>
	/// Index 0, 1 and 2 are the request-list, start-request and statistics buttons, matching the
	/// child order under m_TopBtns; each child needs a SelectIcon.
	/// </summary>
	private void SetBtnState(int m)
	{
		for (int i = 0; i < 3; i++)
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
	///////////////////////////Send Msg ///////////////////////////

	private void SendRequestListMes()
	{
		GC_SearchFriend_Ret.CG_RequestTemporaryIncantation_Ask requestListMes = new GC_SearchFriend_Ret.CG_RequestTemporaryIncantation_Ask();
		requestListMes.Open = 0;
		NetworkSystem.Instance.SendMessage(requestListMes);
	}
	
	private void SendStartRequestMes()
	{
		GC_SearchFriend_Ret.CG_TemporaryIncantation_Ask startRequestListMes = new GC_SearchFriend_Ret.CG_TemporaryIncantation_Ask();
		startRequestListMes.ItemId.AddRange(mStartRequestList);
		NetworkSystem.Instance.SendMessage(startRequestListMes);
	}

	private void SendPlayCharacterStatisticsMsg()
	{
		GC_SearchFriend_Ret.CG_OpenTemporaryIncantationrecord playCharacterStatisticsMes = new GC_SearchFriend_Ret.CG_OpenTemporaryIncantationrecord();
		playCharacterStatisticsMes.Open = 0;
		NetworkSystem.Instance.SendMessage(playCharacterStatisticsMes);
	}
	///////////////////////////RequestList start ///////////////////////////
	private void ShowRequestListResult(int result, List<GC_SearchFriend_Ret.SMDOpenTemporaryIncantationUI> requestList)
	{
		// Result 1 rebuilds the list; result 2 shows a tip; any other code leaves the list as it
		// was.
		if (result == 1)
		{
			// The empty-list hint depends on the unfiltered count, so a non-empty reply hides it
			// even when CheckNeedShowPref then skips every row.
			if(requestList.Count == 0)
			{
				m_NoneGuildExplain.SetActive(true);
			}
			else
			{
				m_NoneGuildExplain.SetActive(false);
			}

			if (m_RequestListGrid.transform.childCount != 0)
			{
				// Old rows are destroyed before the new ones are added, so a repeated reply
				// replaces the list rather than extending it.
				NGUITools.DestroyChildren(m_RequestListGrid.transform);
			}
			for (int i = 0; i < requestList.Count; i++)
			{
				LoadRequestPref(requestList[i]);
			}
			m_RequestListGrid.transform.GetComponent<UIGrid>().Reposition(); 
		}
		if (result == 2)
		{
			MessageTipManager.ShowTips(3203);
		}
	}

	private void LoadRequestPref(GC_SearchFriend_Ret.SMDOpenTemporaryIncantationUI requestUnit)
	{
		// Rows the main player is not meant to see are skipped entirely, so the grid may end up
		// with fewer rows than the reply holds.
		if( !CheckNeedShowPref(requestUnit))
		{
			return;
		}

		GameObject go = NGUITools.AddChild(m_RequestListGrid, m_RequestListUnit);
		go.transform.Find("RequestItem/Icon/Icon").GetComponent<UISprite>().spriteName = GetRequestUnitIconName(requestUnit.RequestItemId);
		go.transform.Find("Desc").GetComponent<UILabel>().text = GetRequestUnitDesc(requestUnit);
		go.transform.Find("Time").GetComponent<UILabel>().text = GetRequestUnitTime(requestUnit.RequestTime);
		// ID, PlayerId and RequestName are stored as label text so that OnClickDonateBtn can read
		// them back from the clicked row.
		go.transform.Find("ID").GetComponent<UILabel>().text = requestUnit.RequestItemId.ToString();
		go.transform.Find("PlayerId").GetComponent<UILabel>().text = requestUnit.RequestPlayerId.ToString();
		go.transform.Find("RequestName").GetComponent<UILabel>().text = requestUnit.RequestName;
		// Donation is offered only for open requests (UIType 1) made by someone else.
		go.transform.Find("DonateBtn").gameObject.SetActive(!requestUnit.IsMe && requestUnit.UIType == 1);
		if (go.transform.Find("DonateBtn").gameObject.activeSelf == true)
		{
			UIEventListener.Get(go.transform.Find("DonateBtn").gameObject).onClick = OnClickDonateBtn;
		}
	}

	/// <summary>
	/// UIType 1 entries are shown when the main player made them or when RequestItemId equals
	/// MenPai / 10, e.g. MenPai 31 matches item id 3. UIType 2 entries are shown when the player
	/// cast or made the request, or when the item id's tens digit plus one equals MenPai / 10.
	/// </summary>
	private bool CheckNeedShowPref(GC_SearchFriend_Ret.SMDOpenTemporaryIncantationUI requestUnit)
	{
		bool isNeed = false;
		if (requestUnit.UIType == 1)
		{
			if (requestUnit.RequestPlayerId == Singleton<ObjManager>.Instance.MainPlayer.GUID)
			{
				return true;
			}
			if (requestUnit.RequestItemId == Singleton<ObjManager>.Instance.MainPlayer.MenPai / 10)
			{
				return true;
			}
		}
		else if (requestUnit.UIType == 2)
		{
			if (requestUnit.IncantationerName == Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.RoleName)
			{
				return true;
			}
			if (requestUnit.RequestName == Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.RoleName)
			{
				return true;
			}
			// Example: RequestItemId 1234 gives (123 % 10) + 1 = 4, which matches any MenPai from
			// 40 to 49.
			if ((requestUnit.RequestItemId / 10) % 10 + 1 == Singleton<ObjManager>.Instance.MainPlayer.MenPai / 10)
			{
				return true;
			}
		}

		return isNeed;

	}

	private string GetRequestUnitIconName(int itemId)
	{
		string iconName = null;
		// Ids that are found directly in Tab_GuildPresent use their own icon; any other id is
		// reduced to a table id in the else branch.
		Tab_GuildPresent presentItem = DataInstance<Tab_GuildPresent>.Instance.GetDataById(itemId);
		if (presentItem != null)
		{
			iconName = presentItem.IconPath;
		}
		else
		{
			// Example: item id 1234 gives 34 / 10 + 1 = 4, so the icon of Tab_GuildPresent row 4
			// is used.
			presentItem = DataInstance<Tab_GuildPresent>.Instance.GetDataById(itemId % 100 / 10  + 1);
			iconName = presentItem.IconPath;
		}
		return iconName;
	}

	private string GetRequestUnitDesc(GC_SearchFriend_Ret.SMDOpenTemporaryIncantationUI requestUnit)
	{
		string desc = null;
		string requestPlayer = null;
		string incantationer = null;
		string requestName = null;
		string otherName = null;

		// Open requests describe requester, present name and attribute name; the main player's own
		// requests use the dictionary string #{1663155} as the requester.
		if (requestUnit.UIType == 1)
		{
			Tab_GuildPresent itemInfo = DataInstance<Tab_GuildPresent>.Instance.GetDataById(requestUnit.RequestItemId);
			if (itemInfo != null)
			{
				otherName = DataInstance<Tab_StrDictionary>.Instance.GetDataById(itemInfo.AttrID).StrDictionary;
			}
			
			if (requestUnit.RequestPlayerId == Singleton<ObjManager>.Instance.MainPlayer.GUID)
			{
				requestPlayer = StrDictionary.GetClientDictionaryString("#{1663155}");
			}
			else
			{
				requestPlayer = requestUnit.RequestName;
			}

			string itemName = itemInfo.Name;
			desc = StrDictionary.GetClientDictionaryString("#{3243}", requestPlayer, itemName, otherName);
		}
		else if (requestUnit.UIType == 2)
		{
			incantationer = requestUnit.IncantationerName;
			requestName = requestUnit.RequestName;
			// Same reduction as CheckNeedShowPref, e.g. 1234 looks up present 4, while the item
			// name below uses the full id in Tab_CommonItem.
			Tab_GuildPresent itemInfo = DataInstance<Tab_GuildPresent>.Instance.GetDataById(requestUnit.RequestItemId / 10 % 10 + 1);
			if (itemInfo != null)
			{
				otherName = DataInstance<Tab_StrDictionary>.Instance.GetDataById(itemInfo.AttrID).StrDictionary;
			}

			if (requestUnit.IncantationerName == Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.RoleName)
			{
				incantationer = StrDictionary.GetClientDictionaryString("#{1663155}");
			}

			if (requestUnit.RequestName == Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.RoleName)
			{
				requestName = StrDictionary.GetClientDictionaryString("#{1663155}");
			}

			Tab_CommonItem itemInfo1 = DataInstance<Tab_CommonItem>.Instance.GetDataById(requestUnit.RequestItemId);
			string itemName = null;
			if (itemInfo1 != null)
			{
				itemName = itemInfo1.Name;
			}
			desc = StrDictionary.GetClientDictionaryString("#{3248}", incantationer, requestName, itemName, otherName);

		}
	

		return desc;
	}

	private string GetRequestUnitTime(long requestTime)
	{
		string dayTime = null;
		
		// Both times are multiplied by 10000 and their difference is used as DateTime ticks, so
		// only the hour and minute fields of that span are read.
		long curServerTime = ServerTimeHelper.CurServerTime * (long)10000;
		DateTime time = new DateTime(curServerTime - requestTime * 10000);

		string[] strTime = time.ToString("HH\\:mm").Split(':');

		// An elapsed "00:00" shows as 1 minute; "03:00" shows hours only; "01:30" shows 1 hour
		// then 30 minutes.
		if (strTime[0] == "00")
		{
			int min = int.Parse(strTime[1]);
			if(min == 0)
			{
				min = 1;
			}

			dayTime = min + StrDictionary.GetClientDictionaryString("#{1663141}");
		}
		else if(int.Parse(strTime[1]) == 0)
		{
			dayTime = int.Parse(strTime[0]) + StrDictionary.GetClientDictionaryString("#{1663132}");
		}
		else
		{
			dayTime = int.Parse(strTime[0]) + StrDictionary.GetClientDictionaryString("#{1663132}") + int.Parse(strTime[1]) + StrDictionary.GetClientDictionaryString("#{1663141}");
		}

		return dayTime;
	}

	private void OnClickDonateBtn(GameObject go)
	{
		// The clicked button's parent is the row built by LoadRequestPref, whose hidden labels
		// hold the values parsed here.
		int itemType = int.Parse(go.transform.parent.Find("ID").GetComponent<UILabel>().text);
		long playerId = long.Parse(go.transform.parent.Find("PlayerId").GetComponent<UILabel>().text);
		string requestName = go.transform.parent.Find("RequestName").GetComponent<UILabel>().text;
		
		ShowCanDonatePanel(itemType, playerId, requestName);
	}

	private void ShowCanDonatePanel(int itemType, long playerId, string requestName)
	{
		// The three values travel as parameters of ShowUI and come back in the same order to
		// ShowDonatePanelUICall.
		UIManager.ShowUI(UIInfo.TemporaryAttrDonatePanel, ShowDonatePanelUICall, itemType, playerId, requestName);
	}

	/// <summary>
	/// Runs once the donate panel is shown, then passes item id, player id and name on to it
	/// through the ShowTemporaryAttrDonate event.
	/// </summary>
	private void ShowDonatePanelUICall(bool mSync, params object[] mPram)
	{
		int itemType = Convert.ToInt32(mPram[0]);
		long playerId = Convert.ToInt64(mPram[1]);
		string requestName = Convert.ToString(mPram[2]);
		CEventManager.Instance.FireEvent<int, long, string>(EEventType.ShowTemporaryAttrDonate, itemType, playerId, requestName);
	}

	private void ShowDonateResult(int result, List<GC_SearchFriend_Ret.SMDOpenTemporaryIncantationUI> requestList, int getExp, int getVitality)
	{
		// On success the donate panel closes, the exp and vitality gained are announced, and the
		// returned list replaces the shown rows.
		if (result == 1)
		{
			UIManager.CloseUI(UIInfo.TemporaryAttrDonatePanel);
			CEventManager.Instance.FireEvent<string>(EEventType.SysMessage, StrDictionary.GetClientDictionaryString("#{3200}", getExp.ToString(), getVitality.ToString()));
			ShowRequestListResult(result, requestList);
			SetRequestTimeDesc();
		}

		if (result == 2)
		{ 
			MessageTipManager.ShowTips(3203); 
		}
		if (result == 5)
		{ 
			MessageTipManager.ShowTips(3245); 
		}
		if (result == 4)
		{ 
			MessageTipManager.ShowTips(3246); 
		}
		// Runs for every result code, but has effect only when a tab other than the request list
		// was the last one selected.
		OnClickTopRequestListBtn(m_RequestListBtn);
	}
	///////////////////////////RequestList end ///////////////////////////

	private void ShowStartRequestResult(int result)
	{
		// The remaining-count label is refreshed whatever the result code is.
		SetRequestTimeDesc();
		if (result == 1)
		{
			// Relies on the grid children being in table order, one per Tab_GuildPresent row, as
			// ShowStartRequestList built them.
			for (int i = 0; i < DataInstance<Tab_GuildPresent>.Instance.GetData().Count; i++)
			{
				m_StartRequestGrid.transform.GetChild(i).transform.Find("Icon/HaveRequestIcon").gameObject.SetActive(GetRequestState(i));
				m_StartRequestGrid.transform.GetChild(i).transform.Find("ChooseBG/ChooseIcon").gameObject.SetActive(false);
				m_StartRequestGrid.transform.GetChild(i).transform.Find("ChooseBG").gameObject.SetActive(!GetRequestState(i));
				mStartRequestList.Clear();
			}
		}
		if (result == 6)
		{
			CEventManager.Instance.FireEvent<string>(EEventType.SysMessage, StrDictionary.GetClientDictionaryString("#{3247}"));
		}
		if (result == 2)
		{
			CEventManager.Instance.FireEvent<string>(EEventType.SysMessage, StrDictionary.GetClientDictionaryString("#{3203}"));
		}
		if (result == 8)
		{
			CEventManager.Instance.FireEvent<string>(EEventType.SysMessage, StrDictionary.GetClientDictionaryString("#{3263}"));
		}

	}

	private void SetRequestTimeDesc()
	{
		int time = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_VitalityStartRequestCount);
		// Only the last two decimal digits of the mission value are shown, e.g. 305 is displayed
		// as 5.
		m_ReleaseTimeDesc.text = StrDictionary.GetClientDictionaryString("#{3249}", time % 100);
	}

	///////////////////////////StartRequestList start ///////////////////////////
	private void ShowStartRequestList()
	{
		if (m_StartRequestGrid.transform.childCount != 0)
		{
			NGUITools.DestroyChildren(m_StartRequestGrid.transform);
		}

		// One row per Tab_GuildPresent entry; row i stands for table id i + 1.
		int count = DataInstance<Tab_GuildPresent>.Instance.GetData().Count;
		for (int i = 0; i < count; i++)
		{
			LoadStartRequstPref(i);
			
		}
		m_StartRequestGrid.transform.GetComponent<UIGrid>().Reposition(); 
	}

	private void LoadStartRequstPref(int i)
	{
		
		GameObject go = NGUITools.AddChild(m_StartRequestGrid, m_StartRequestUnit);
		Tab_GuildPresent guildPresent = DataInstance<Tab_GuildPresent>.Instance.GetDataById(i + 1);
		if (guildPresent == null)
		{
			Debug.LogError("Can not get GuildPresent Table");
			return;
		}
		go.transform.Find("Icon").GetComponent<UISprite>().spriteName = guildPresent.IconPath;
		go.transform.Find("Icon/HaveRequestIcon").gameObject.SetActive(GetRequestState(i));
		go.transform.Find("DescItem").GetComponent<UILabel>().text = GetStartRequestUnitDesc(guildPresent);
		go.transform.Find("State").GetComponent<UILabel>().text = GetStartRequestUnitState(i);
		// The 1-based table id stored here is what the choose handler adds to mStartRequestList.
		go.transform.Find("ID").GetComponent<UILabel>().text = (i+1).ToString();
		go.transform.Find("ChooseBG").gameObject.SetActive(!GetRequestState(i));
		UIEventListener.Get(go.transform.Find("ChooseBG").gameObject).onClick = OnClickStartRequestItemChooseBtn;
	}

	/// <summary>
	/// Reads flag i of the mission value that records presents already requested; a set flag shows
	/// HaveRequestIcon and hides the row's ChooseBG.
	/// </summary>
	private bool GetRequestState(int i)
	{
		int m = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_VitalityStartRequestState);
		int count = DataInstance<Tab_GuildPresent>.Instance.GetData().Count;
		return BitOperator.GetBitFlag(m, i);
	}

	private bool GetUsingState(int i)
	{
		int m = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_VitalityUsingBuffState);
		int count = DataInstance<Tab_GuildPresent>.Instance.GetData().Count;
		return BitOperator.GetBitFlag(m, i);
	}

	private string GetStartRequestUnitDesc(Tab_GuildPresent guildPresent)
	{
		string itemName = guildPresent.Name;
		string attrName = DataInstance<Tab_StrDictionary>.Instance.GetDataById(guildPresent.AttrID).StrDictionary;
		return StrDictionary.GetClientDictionaryString("#{3244}", new object[] { itemName, attrName });
	}

	private string GetStartRequestUnitState(int i)
	{
		string state = null;
		bool haveState = false;
		// Each buff attribute packs the attribute id in its last two digits and the amount above
		// them, e.g. 2503 adds 25 to attribute 3.
		int guildPresentAttrId = DataInstance<Tab_GuildPresent>.Instance.GetDataById(i + 1).AttrID;
        int allBuffCount = GameManager.gameManager.PlayerDataPool.ClientImpactInfo.Count;
		int currValue = 0;

        for(int j = 0 ; j < allBuffCount ; j++)
        {
            ClientImpactInfo buff = GameManager.gameManager.PlayerDataPool.ClientImpactInfo[j];
            for ( int k = 0 ; k < buff.Attrs.Count ; k++)
            {
                if( buff.Attrs[k]%100 == guildPresentAttrId )
                {
                    currValue += buff.Attrs[k]/100;
                    haveState = true;
                }
            }
        }
		state = StrDictionary.GetClientDictionaryString("#{"+guildPresentAttrId+"}")+": +"+currValue;

		// When no buff carries this attribute, the summed text is replaced by the dictionary
		// string #{1663156}.
		if(!haveState)
		{
			state = StrDictionary.GetClientDictionaryString("#{1663156}");
		}
       
		return state;
	}
	/// <summary>
	/// The clicked object is the row's ChooseBG, whose ChooseIcon child shows whether the row is
	/// selected; clicking toggles it.
	/// </summary>
	private void OnClickStartRequestItemChooseBtn(GameObject go)
	{
		if (go.transform.Find("ChooseIcon").gameObject.activeSelf)
		{
			go.transform.Find("ChooseIcon").gameObject.SetActive(false);
			int id = int.Parse(go.transform.parent.Find("ID").GetComponent<UILabel>().text);
			mStartRequestList.Remove(id);
		}
		else
		{
			int id = int.Parse(go.transform.parent.Find("ID").GetComponent<UILabel>().text);
			// Presents already requested cannot be selected; a system message is shown instead.
			if (GetRequestState(id-1))
			{
				CEventManager.Instance.FireEvent<string>(EEventType.SysMessage, StrDictionary.GetClientDictionaryString("#{3247}"));
			}
			else
			{
				mStartRequestList.Add(id);
				go.transform.Find("ChooseIcon").gameObject.SetActive(true);
			}
		}
	}
	///////////////////////////StartRequestList end///////////////////////////

	public void OnClickStartRequestBtn(GameObject go)
	{
		// An empty selection sends nothing and shows a system message instead.
		if (mStartRequestList.Count == 0)
		{
			CEventManager.Instance.FireEvent<string>(EEventType.SysMessage, StrDictionary.GetClientDictionaryString("#{3253}"));
			return;
		}
		SendStartRequestMes();
	}

	///////////////////////////PlayCharacterStatistics start ///////////////////////////
	private void OnRenderWrapContentGuildMem(GameObject gameObj, int idx)
	{
		// The helper asks for rows only up to the count given to Refresh, so idx stays within the
		// list.
		if (mGuildAllPlayCharacterStatisticsMems.Count > 0)
		{
			GC_SearchFriend_Ret.SMDGuildMember guildMem = mGuildAllPlayCharacterStatisticsMems[idx];

			GuildTemporaryAttrMemberItem itemCoroller = gameObj.transform.GetComponent<GuildTemporaryAttrMemberItem>();
			itemCoroller.SetGuildMemberListItem(guildMem);
		}
		else
		{
			CEventManager.Instance.FireEvent<string>(EEventType.SysMessage, "nobody have donated");
		}
	}
	
	private void ShowPlayCharacterStatisticsResult(int result, List<GC_SearchFriend_Ret.SMDGuildMember> guildmemberList)
	{
		if (result == 1)
		{
			// Moves the grid back into view from the far-off position set in Awake.
			m_PlayCharacterStatisticsGrid.transform.localPosition = new Vector3(-461.2f, 48.1f, 0f);

			//add sort by 2012.8.16
			guildmemberList.Sort((h1, h2) => {
				// Sorts by NowDonationNum from high to low, e.g. 5, 9, 2 becomes 9, 5, 2.
				return h1.NowDonationNum < h2.NowDonationNum ? 1 : (h1.NowDonationNum == h2.NowDonationNum ? 0 : -1);
			});

			mGuildAllPlayCharacterStatisticsMems.Clear();
			mGuildAllPlayCharacterStatisticsMems.AddRange(guildmemberList);
			// The scroll is reset before Refresh, so a new ranking starts from the top row.
			m_GuildTAWrapContentHelper.ResetScroll();
			m_GuildTAWrapContentHelper.Refresh(guildmemberList.Count);
		}
		if (result == 2)
		{
			CEventManager.Instance.FireEvent<string>(EEventType.SysMessage, StrDictionary.GetClientDictionaryString("#{3203}"));
		}
	}
	///////////////////////////PlayCharacterStatistics End ///////////////////////////

	public void OnClickCloseBtn()
	{
		UIManager.CloseUI(UIInfo.TemporaryAttrPanel);
	}

	public override void Dispose()
	{
		// Removes the result handlers as if this panel were disabled, then drops the enable and
		// disable listeners registered in Awake.
		HandleOnDisable(rootObj.name);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnPanelEnable, HandleOnEnable);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnPanelDisable, HandleOnDisable);
	}
}
