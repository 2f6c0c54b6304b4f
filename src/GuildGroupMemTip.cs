/*
 * Shows a popup tip for one guild member and dismisses it when the player touches outside it.
 * Member data arrives through the ET_GuildTipMember event registered in Awake and unregistered in
 * OnDestroy. SetUpdateInfo stores the member, fills the labels, decides which buttons are visible,
 * and then resizes the background to match the visible grid entries. Update polls touches every
 * frame to close the tip. The button handlers act on the stored member to open a chat or send a
 * friend request.
 */
using Shark;
using System;
using UnityEngine;


public class GuildGroupMemTip : ComponentBase
{
	public UILabel m_PlayerLoginTime;

	public UILabel m_PlayerLevel;

	public UILabel m_PlayerNowState;

	public UISprite m_ProfessionIcon;

	public GameObject m_BGIcon;

	private int n_PlayerLevel;

	/// <summary>
	/// Set only by SetUpdateInfo. The chat and friend handlers read CharGuid, CharName, MenPai and
	/// CharLevel from it, so they depend on the event having arrived first.
	/// </summary>
	private GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember mCurMemberData;

	public GameObject m_ChatBtn;

	public GameObject m_AddFriendBtn;

	public GameObject m_PowerBtn;

	public GameObject m_Gird;

    private string[] m_professionIcons = new string[]
	{
		"Create-role_icon_occupation_10_on",
		"Create-role_icon_occupation_20_on",
		"Create-role_icon_occupation_30_on",
		"Create-role_icon_occupation_40_on"
	};

	public override void Awake()
	{
		CEventManager.Instance.RegisterEvent<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember>(EEventType.ET_GuildTipMember, new MyEventHandler<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember>(this.SetUpdateInfo));
	}

	public override void Update()
	{
		this.CheckToClose();
	}

	private void OnDestroy()
	{
		CEventManager.Instance.UnRegisterEvent<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember>(EEventType.ET_GuildTipMember, new MyEventHandler<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember>(this.SetUpdateInfo));
	}

	private void SetUpdateInfo(GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember guildMemberdata)
	{
		// The member is kept so that later button clicks can act on the same character whose
		// details are shown.
		this.mCurMemberData = guildMemberdata;
		this.m_ProfessionIcon.spriteName = this.GetHeadIconName(guildMemberdata.MenPai);
		this.m_PlayerLevel.text = guildMemberdata.CharLevel.ToString();
		// The DateTime(long) constructor reads JoinTime as ticks, meaning 100-nanosecond units
		// counted from year 1, not as Unix seconds.
		DateTime joinTime = new DateTime(guildMemberdata.JoinTime);
		this.m_PlayerLoginTime.text = joinTime.ToString("yyyy-MM-dd");
		if (guildMemberdata.IsOnline)
		{
            this.m_PlayerNowState.text = StrDictionary.GetClientDictionaryString("#{1663092}", new object[0]);
		}
		else
		{
			DateTime lastLoginTime = new DateTime(guildMemberdata.LastLoginTime);
			this.m_PlayerNowState.text = lastLoginTime.ToString("yyyy-MM-dd");
		}
		// When the tip shows the local player, the chat, add-friend and power buttons are all
		// hidden. Any other member gets the chat and add-friend buttons shown instead.
		if (guildMemberdata.CharGuid == Singleton<ObjManager>.Instance.MainPlayer.GUID)
		{
			this.SetSelf(false);
		}
		else
		{
			this.SetPositionPower(guildMemberdata.GuildPosition);
		}
		// This runs last because it counts whichever grid children are active, and the calls just
		// above are what set that visibility.
		this.SetBGSize();
	}

	private void SetBGSize()
	{
		// Counts active children of the grid. Each entry then maps to a fixed pair of heights: the
		// outer sprite and its inner BG2 child.
		int shownCount = 0;
		for (int i = 0; i < this.m_Gird.transform.childCount; i++)
		{
			if (this.m_Gird.transform.GetChild(i).gameObject.activeSelf)
			{
				shownCount++;
			}
		}
		switch (shownCount)
		{
		// Every added entry makes the tip about 40 units taller. For example, two visible entries
		// give an outer height of 167 and a BG2 height of 160. A count above 3 matches no case, so
		// the heights stay as they were.
		case 0:
			this.m_BGIcon.transform.GetComponent<UISprite>().height = 86;
			this.m_BGIcon.transform.Find("BG2").gameObject.GetComponent<UISprite>().height = 79;
			break;
		case 1:
			this.m_BGIcon.transform.GetComponent<UISprite>().height = 127;
			this.m_BGIcon.transform.Find("BG2").gameObject.GetComponent<UISprite>().height = 120;
			break;
		case 2:
			this.m_BGIcon.transform.GetComponent<UISprite>().height = 167;
			this.m_BGIcon.transform.Find("BG2").gameObject.GetComponent<UISprite>().height = 160;
			break;
		case 3:
			this.m_BGIcon.transform.GetComponent<UISprite>().height = 207;
			this.m_BGIcon.transform.Find("BG2").gameObject.GetComponent<UISprite>().height = 197;
			break;
		}
	}

	private string GetHeadIconName(int m_MenPai)
	{
		// Follows a chain of table lookups: occupation, then role base attribute, then character
		// model. A RoleBaseId or CharModelID of -1 means there is no link, and the method falls
		// through to return null.
		Tab_OccupationBase occupation = DataInstance<Tab_OccupationBase>.Instance.GetDataById(m_MenPai);
		if (occupation != null && occupation.RoleBaseId != -1)
		{
			Tab_RoleBaseAttr roleBaseAttr = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(occupation.RoleBaseId);
			if (roleBaseAttr != null && roleBaseAttr.CharModelID != -1)
			{
				return DataInstance<Tab_CharModel>.Instance.GetDataById(roleBaseAttr.CharModelID).HeadPic;
			}
		}
		return null;
	}

	private void SetSelf(bool isSelf)
	{
		this.m_ChatBtn.gameObject.SetActive(isSelf);
		this.m_AddFriendBtn.gameObject.SetActive(isSelf);
		this.m_PowerBtn.gameObject.SetActive(isSelf);
	}

	private void SetPositionPower(int mMemberPosition)
	{
		// Chat and add-friend are always shown for another member. m_PowerBtn is left in whatever
		// state it already had.
		this.m_ChatBtn.gameObject.SetActive(true);
		this.m_AddFriendBtn.gameObject.SetActive(true);
		long guid = Singleton<ObjManager>.Instance.MainPlayer.GUID;
		int positionInGuild = GameManager.gameManager.GuildManager.GetPositionInGuild(guid);
		Tab_GuildPermission permission = DataInstance<Tab_GuildPermission>.Instance.GetDataById(positionInGuild);
	}

	public void CheckToClose()
	{
		// With no active touches nothing happens, so the tip stays open until the next touch.
		if (Input.touchCount > 0)
		{
			bool shouldClose = true;
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				RaycastHit[] hits = Physics.RaycastAll(UICamera.mainCamera.ScreenPointToRay(touch.position));
				for (int j = 0; j < hits.Length; j++)
				{
					RaycastHit raycastHit = hits[j];
					// A touch keeps the tip open if its ray hits the root's first child, which is
					// the background sprite, or any direct child of the grid. The tip closes only
					// if no touch hits either of these.
					if (raycastHit.collider.gameObject == this.rootTransform.GetChild(0).gameObject || raycastHit.collider.transform.parent == this.m_Gird.transform)
					{
						shouldClose = false;
						break;
					}
				}
				if (!shouldClose)
				{
					break;
				}
			}
			if (shouldClose)
			{
				this.CloseGuildTeamMemberPopUI();
			}
		}
	}

	private void CloseGuildTeamMemberPopUI()
	{
		// Broadcasts the close with a null payload before the UI is torn down, so any listeners
		// hear of it first.
		CEventManager.Instance.FireEvent<GameObject>(EEventType.ET_ClickToCloseMemberTip, null);
		UIManager.CloseUI(UIInfo.GuildTeamMemberPop, true, false);
	}

	public void UpdatePosition(bool nIsRight)
	{
		Vector3 localPosition = this.rootTransform.localPosition;
		// The first child's sprite size is used as the tip's extent when offsetting and clamping.
		float width = this.rootTransform.GetChild(0).GetComponent<UISprite>().width;
		float height = this.rootTransform.GetChild(0).GetComponent<UISprite>().height;
		if (nIsRight)
		{
			// Shifts the tip by half its width toward the requested side so that its edge sits at
			// the anchor point.
			localPosition.x += width / 2f;
		}
		else
		{
			localPosition.x -= width / 2f;
		}
		UIRoot uIRoot = UIRoot.list[0];
		if (uIRoot == null)
		{
			Debug.LogError("UIRoot is null !");
		}
		// The division happens in integers before the cast, so an odd manualHeight such as 721
		// gives 360.
		float halfScreenHeight = (float)(uIRoot.manualHeight / 2);
		// Keeps the tip's height above the bottom of the screen. For example, with manualHeight
		// 720, a height of 207 and y of -200: -200 + 360 = 160, which is less than 207, so y
		// becomes 207 - 360 = -153.
		if (localPosition.y + halfScreenHeight < height)
		{
			localPosition.y = height - halfScreenHeight;
		}
		this.rootTransform.localPosition = localPosition;
	}

	public void OnClickChatBtn(GameObject go)
	{
		GameManager.gameManager.FriendManager.SendMessage(this.mCurMemberData.CharGuid);
		UIManager.CloseUI(UIInfo.GuildTeamMemberPop, true, false);
	}

	public void OpenFriendUI_DoSendMessageTroubleOperation(bool bSync, object[] vParam)
	{
		CEventManager.Instance.FireEvent(EEventType.ET_WriteMessage, this.mCurMemberData.CharGuid);
	}

	public void OnClickAddFriendBtn(GameObject go)
	{
		long charGuid = this.mCurMemberData.CharGuid;
		// For a blacklisted member this shows a hint and returns, leaving the tip open. Otherwise
		// the friend request is started and the tip closes.
		if (GameManager.gameManager.FriendManager.IsBlackList(charGuid))
		{
            CEventManager.Instance.FireEvent(EEventType.ET_ShowHintFromStringTable, StrDictionary.GetClientDictionaryString("#{2720}", new object[0]));
			return;
		}
		GameManager.gameManager.FriendManager.PreAddOrDelFriend(this.mCurMemberData.CharName, this.mCurMemberData.MenPai, this.mCurMemberData.CharLevel, this.mCurMemberData.CharGuid, true);
		UIManager.CloseUI(UIInfo.GuildTeamMemberPop, true, false);
	}

	public void OnClickAppointZuzhangBtn(GameObject go)
	{
	}

	public void OnClickDeleteZuzhangBtn(GameObject go)
	{
	}

	public void OnClickInviteBtn(GameObject go)
	{
	}
}
