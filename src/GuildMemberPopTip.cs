/*
 * Shows a pop-up with one guild member's details and the actions the viewing player may take on
 * that member. Member data arrives through the UI_SeeGuildMemberInfo event. Its handler is
 * registered only while an activation message naming this component's root is in effect.
 * SetUpdateInfo stores the member and fills the labels, and SetSelf chooses the visible buttons
 * from the viewer's own guild permission row. The click handlers read the stored member to send
 * check, chat, friend, kick and position-change requests. The appointment list is built from a
 * template on each opening, and Update closes the pop-up when a touch lands outside its parts.
 */
using Shark;
using UnityEngine;
using System;
using System.Collections.Generic;

public class GuildMemberPopTip : ComponentBase
{
    #region Variable declaration
    private GameObject m_ChatBtn;
    private GameObject m_AddFriendBtn;
    private GameObject m_AppointBtn;
    private GameObject m_DeleteBtn;
    private GameObject m_CheckBtn;
    private GameObject _PopParentGrid;
    private GameObject m_AppointScrollView;
    /// <summary>
    /// Template cloned once for each appointment button. Each clone is named by its position code.
    /// </summary>
    private GameObject m_AppointUnit;
    private GameObject mGongfeng;
    private UILabel m_PlayerLoginTime;
    private UILabel m_PlayerLevel;
    private UILabel m_PlayerNowState;
    private UILabel mContent;
    private UISprite m_ProfessionIcon;
    private UISprite m_BGIcon;
    private UISprite m_AppointBG;
    private UISprite m_HeadPeiShi;
    private int n_PlayerLevel;
    private string DianFengLvl;
    private string NormalLvl;
    /// <summary>
    /// Position code of the appointment button last clicked. It is sent as GuildPosition by both
    /// SendChangePosition overloads.
    /// </summary>
    private int mClickedAppointBtnNum;
	/// <summary>
	/// GUID sent as DownPlayerId by the parameterless SendChangePosition. It is set before each
	/// send or confirm box except in the position-3 path.
	/// </summary>
	private long mDownplayerGuid;
	
	/// <summary>
	/// Member shown by the last SetUpdateInfo call. Every click handler reads it, so it must be set
	/// before any button is pressed.
	/// </summary>
	private Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember mCurMemberData;
	private string[] m_professionIcons;
    #endregion

    #region Mono
    public override void Awake()
    {
        // Variables are set before the inspector lists are read. HandleOnEnable is called right
        // away so the data event is registered before any activation message arrives.
        InitVariables();
        InitInspector();
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_Send_ActiveComponent, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_SendDestroy_ActiveComponent, HandleOnDisable);
    }

	private void InitVariables()
	{
		DianFengLvl = "DianFengLvl_00";
		NormalLvl = "DianFengLvl_01";
		mClickedAppointBtnNum = -1;
		m_professionIcons = new string[] {"Create-role_icon_occupation_10_on", "Create-role_icon_occupation_20_on", "Create-role_icon_occupation_30_on", "Create-role_icon_occupation_40_on"};
	}

    private void InitInspector()
    {
        // The fixed indexes below must match the order of the attribute lists. The button list has
        // its own order, for example index 2 is Check and index 3 is Appoint, unlike the
        // GameObject list.
        AttributeList attri = GetAttrList();
        List<GameObject> goList = attri.m_lstGameObj;
        List<UILabel> labelList = attri.m_lstLabel;
		List<UISprite> spriteList = attri.m_lstSprite;
		List<UITexture> textureList = attri.m_lstTexture;
		List<UIButton> buttonList = attri.m_lstUIButton;

		m_ChatBtn = goList[0];
		m_AddFriendBtn = goList[1];
		m_AppointBtn = goList[2];
		m_DeleteBtn = goList[3];
		m_CheckBtn = goList[4];
		_PopParentGrid = goList[5];
		m_AppointScrollView = goList[6];
		m_AppointUnit = goList[7];
		mGongfeng = goList[8];
		m_PlayerLoginTime = labelList[0];
		m_PlayerLevel = labelList[1];
		m_PlayerNowState = labelList[2];
		mContent = labelList[3];
		m_ProfessionIcon = spriteList[0];
		m_BGIcon = spriteList[1];
		m_AppointBG = spriteList[2];
		m_HeadPeiShi = spriteList[3];

		buttonList[0].onClick.Add(new EventDelegate(OnClickChatBtn));
		buttonList[1].onClick.Add(new EventDelegate(OnClickAddFriendBtn));
		buttonList[2].onClick.Add(new EventDelegate(OnClickCheckBtn));
		buttonList[3].onClick.Add(new EventDelegate(OnClickAppointBtn));
		buttonList[4].onClick.Add(new EventDelegate(OnClickDeleteBtn));
		buttonList[5].onClick.Add(new EventDelegate(OnClickCloseGongFeng));
    }

    public override void Update()
    {
        CheckToClose();
    }

	private void HandleOnEnable(string str)
	{
		// Activation messages carry a component name. Only a message naming this component's root
		// registers the data handler.
		if (!IsEqualObjName(str))
		{
			return;
		}
		CEventManager.Instance.RegisterEvent<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember>(EEventType.UI_SeeGuildMemberInfo, SetUpdateInfo);
	}

	private void HandleOnDisable(string str)
	{
		if (!IsEqualObjName(str))
		{
			return;
		}
		CEventManager.Instance.UnRegisterEvent<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember>(EEventType.UI_SeeGuildMemberInfo, SetUpdateInfo);
	}

	private void SetUpdateInfo(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember guildMemberdata)
    {
		mCurMemberData = guildMemberdata;
		m_ProfessionIcon.spriteName = GetHeadIconName(guildMemberdata.MenPai);
		// Levels above 370 are shown offset, with a different sprite on the level label. For
		// example, level 375 shows "5" with DianFengLvl, and level 370 shows "370" with NormalLvl.
		if (guildMemberdata.CharLevel > 370)
		{
			UIManager.SetLabel(m_PlayerLevel, (guildMemberdata.CharLevel - 370).ToString());
			Transform tra = m_PlayerLevel.transform.Find("Sprite");
			if (tra != null)
			{
				UIManager.SetSprite(tra.GetComponent<UISprite>(), DianFengLvl);
			}
		}
		else
		{
			UIManager.SetLabel(m_PlayerLevel, guildMemberdata.CharLevel.ToString());
			Transform tra = m_PlayerLevel.transform.Find("Sprite");
			if (tra != null)
			{
				UIManager.SetSprite(tra.GetComponent<UISprite>(), NormalLvl);
			}
		}
		
		// The DateTime(long) constructor reads JoinTime as 100-nanosecond ticks since 0001-01-01,
		// so this label shows the join date, not a login time.
		DateTime dt = new System.DateTime(guildMemberdata.JoinTime);
		m_PlayerLoginTime.text = dt.ToString("yyyy-MM-dd");
		
		if (guildMemberdata.IsOnline)
		{
			m_PlayerNowState.text = StrDictionary.GetClientDictionaryString("#{1663139}");
		}
		else
		{
			m_PlayerNowState.text = StrDictionary.GetClientDictionaryString("#{1663140}");
		}
		
		// Viewing one's own entry hides the actions that target another player.
		SetSelf(guildMemberdata.CharGuid == ObjManager.Instance.MainPlayer.GUID);
		PeiShiDatacs.SetPeiShi_Head(m_HeadPeiShi, guildMemberdata.HeadPeiShiId);
	}
	private string GetHeadIconName(int m_MenPai)
	{
		// Walks occupation, then role base, then character model to reach the head picture. The
		// result is null when an occupation or role-base row is missing or its next id is -1.
		Tab_OccupationBase occBase = DataInstance<Tab_OccupationBase>.Instance.GetDataById(m_MenPai);
		if (occBase != null && occBase.RoleBaseId != -1)
		{
			Tab_RoleBaseAttr attr = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(occBase.RoleBaseId);
			if (attr != null && attr.CharModelID != -1)
			{
				return DataInstance<Tab_CharModel>.Instance.GetDataById(attr.CharModelID).HeadPic;
			}
		}
		return null;
	}

	private void SetSelf(bool isSelf)
	{
		long myGuid = ObjManager.Instance.MainPlayer.GUID;
		int myPosition = GameManager.gameManager.GuildManager.GetPositionInGuild(myGuid);
		// The button permissions come from the viewer's own position, not from the member being
		// shown.
		Tab_GuildPermission permission = DataInstance<Tab_GuildPermission>.Instance.GetDataById(myPosition);
		m_ChatBtn.gameObject.SetActive(!isSelf);
		m_AddFriendBtn.gameObject.SetActive(!isSelf);
		m_CheckBtn.gameObject.SetActive(!isSelf);
		
		m_AppointBtn.gameObject.SetActive(!isSelf && permission.PermissionList[6]);	//6：调整职位
		m_DeleteBtn.gameObject.SetActive(!isSelf && permission.PermissionList[18]);		//18：踢人
		
		if (isSelf)
		{
			// The background is shortest for oneself, tallest when the appoint button shows
			// (410/268), and 300/182 otherwise, so the panel fits the number of visible buttons.
			m_BGIcon.height = 130;
			m_BGIcon.transform.Find("BG2").GetComponent<UISprite>().height = 79;
		}
		else
		{
			if (permission.PermissionList[6])
			{
				m_BGIcon.height = 410;
				m_BGIcon.transform.Find("BG2").GetComponent<UISprite>().height = 268;
			}
			else
			{
				m_BGIcon.height = 300;
				m_BGIcon.transform.Find("BG2").GetComponent<UISprite>().height = 182;
			}
		}
	}

	public void CheckToClose()
    {
        // Runs each frame. Any touch that hits none of the pop-up's parts closes it, including a
        // touch whose ray hits nothing at all.
        if (Input.touchCount > 0)
        {
            bool bclose = true;

            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch t = Input.GetTouch(i);
                RaycastHit[] hits = Physics.RaycastAll(UICamera.mainCamera.ScreenPointToRay(t.position));
                foreach (RaycastHit hit in hits)
                {
                    // A hit keeps the pop-up open if it is the root's first child, or a direct
                    // child of the button grid, the appointment list or the holder picker.
                    if (hit.collider.gameObject == rootTransform.GetChild(0).gameObject || hit.collider.transform.parent == _PopParentGrid.transform || hit.collider.transform.parent == m_AppointScrollView.transform || hit.collider.transform.parent == mGongfeng.transform)
                    {
                        bclose = false;
                        break;
                    }
                }
                if (!bclose)
                    break;
            }

            if (bclose)
            {
				CloseGuildMemberPopUI();
			}
		}
	}

	private void CloseGuildMemberPopUI()
	{
		// Listeners are told a blank area was clicked, with a null object, before the UI closes.
		CEventManager.Instance.FireEvent<GameObject>(EEventType.UISeeGuildMember_ClickedBLANK, null);
		UIManager.CloseUI(EUIID.UI_GuildMemberPop);
	}
	

    public void UpdatePosition(bool nIsRight)
    {
        Vector3 p = rootTransform.localPosition;
        float fWidth = rootTransform.GetChild(0).GetComponent<UISprite>().width;
        float fHeight = rootTransform.GetChild(0).GetComponent<UISprite>().height;

        if (nIsRight)
        {
            // Shifts the pop-up half its background width to the requested side of its current
            // position.
            p.x += (fWidth / 2);
        }
        else
        {
            p.x -= (fWidth / 2);
        }
            

        UIRoot mRoot = UIRoot.list[0];
        if (mRoot == null)
        {
            Debug.LogError("UIRoot is null !");
        }
       
        // nMaxY is half the root's design height. For example, with manualHeight 720, nMaxY is
        // 360; with fHeight 300 and p.y -100, the check gives 260 < 300, so p.y becomes -60.
        int nMaxY = mRoot.manualHeight / 2;
        //若要超出最低点，要调整显示位置  
        if (p.y + nMaxY < fHeight)
        {
            p.y = fHeight - nMaxY;
        }

        rootTransform.localPosition = p;
    }

	
	public void OnClickCheckBtn()
	{
		// Only online members can be checked. Offline members get tip 2716 instead. GuildRequest
		// marks the request as coming from the guild view.
		if (mCurMemberData.IsOnline)
		{
			CG_CheckOtherPlayerInfo req = new CG_CheckOtherPlayerInfo();
			req.Guid = mCurMemberData.CharGuid;
			req.GuildRequest = true;
			NetworkSystem.Instance.SendMessage(req);
		}
		else
		{
			MessageTipManager.ShowTips(2716);
		}
	}

    public void OnClickChatBtn()
    {
		if (mCurMemberData.IsOnline)
		{
			// Opens a chat with the member and closes the pop-up. As with the check button,
			// offline members only get a tip.
			GameManager.gameManager.FriendManager.SendMessage(mCurMemberData.CharGuid);
			UIManager.CloseUI(EUIID.UI_GuildMemberPop);
			GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
		}
		else
		{
			MessageTipManager.ShowTips(2716);
		}
    }
	
	/// <summary>
	/// Callback-shaped handler that ignores both of its parameters and fires UIFriendSendMessage
	/// with the stored member's GUID.
	/// </summary>
	public void OpenFriendUI_DoSendMessageTroubleOperation(bool bSync, object[] vParam)
	{
		CEventManager.Instance.FireEvent(EEventType.UIFriendSendMessage, mCurMemberData.CharGuid);
	}

    public void OnClickAddFriendBtn()
    {
		// The click sound plays before the blacklist check, so it plays even when the request is
		// refused.
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
		long playerGuid = mCurMemberData.CharGuid;
		if (GameManager.gameManager.FriendManager.IsBlackList(playerGuid))
		{
			//您已将他加入黑名单
			MessageTipManager.ShowTips(2720);
			return;
		}
		// The final true is passed to the friend manager's add-or-delete entry. The pop-up closes
		// only after the request has been handed over.
		GameManager.gameManager.FriendManager.PreAddOrDelFriend(mCurMemberData.CharName, mCurMemberData.MenPai, mCurMemberData.CharLevel, mCurMemberData.CharGuid, true);
		UIManager.CloseUI(EUIID.UI_GuildMemberPop);
    }

    public void OnClickAppointBtn()
    {
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
		long myGuid = ObjManager.Instance.MainPlayer.GUID;
		int myPosition = GameManager.gameManager.GuildManager.GetPositionInGuild(myGuid);
		Tab_GuildPermission permission = DataInstance<Tab_GuildPermission>.Instance.GetDataById(myPosition);
		// The button toggles the list. Opening it always rebuilds the buttons, because the
		// previous clones are destroyed first.
		if (m_AppointScrollView.gameObject.activeSelf)
        {
            m_AppointScrollView.gameObject.SetActive(false);
            m_AppointBG.gameObject.SetActive(false);
        }
        else
        {
            m_AppointScrollView.gameObject.SetActive(true);
            m_AppointBG.gameObject.SetActive(true);
			if (m_AppointScrollView.transform.childCount != 0)
				NGUITools.DestroyChildren(m_AppointScrollView.transform);

			// The position codes offered depend on permission. With flag 4, codes 1, 2, 3 and 6
			// are offered and the background height is 242. With flag 6, and only when the
			// member's GuildPosition is above 2, codes 3 and 6 are offered with height 154.
			// Otherwise a tip is shown and the list closes again.
			if (permission.PermissionList[4])	//4：调整帮会管理层外所有级别的帮会权限
			{
				LoadPrefebAppointBtn(1);
				LoadPrefebAppointBtn(2);
				LoadPrefebAppointBtn(3);
				LoadPrefebAppointBtn(6);
				m_AppointBG.height = 242;
			}
			else if (permission.PermissionList[6] && mCurMemberData.GuildPosition > 2)	//6：调整职位 && 被点击玩家职位低于2
			{
				LoadPrefebAppointBtn(3);
				LoadPrefebAppointBtn(6);
				m_AppointBG.height = 154;
			}
			else
			{
				MessageTipManager.ShowTips(3205);
				m_AppointScrollView.gameObject.SetActive(false);
				m_AppointBG.gameObject.SetActive(false);
				return;
			}
            
            // The grid must be repositioned before UpdataAppointPos, which reads the child count
            // to size the list.
            m_AppointScrollView.transform.GetComponent<UIGrid>().Reposition();
            UpdataAppointPos();
        }
    }

    private void UpdataAppointPos()
    {
        Vector3 p = m_AppointScrollView.transform.parent.localPosition;
        int m_childCount = m_AppointScrollView.transform.childCount;
        // This is half the list height. For example, 4 buttons with cellHeight 44 give 88, and the
        // parent's y is raised so the list has that much room above the root's lower edge.
        float fHeight = (m_AppointScrollView.transform.GetComponent<UIGrid>().cellHeight * m_childCount) / 2;

        UIRoot mRoot = UIRoot.list[0];
        if (mRoot == null)
        {
            Debug.LogError("UIRoot is null !");
        }

        //若要超出最低点，要调整显示位置  
        int nMaxY = mRoot.manualHeight / 2;
        if (p.y + nMaxY < fHeight)
        {
            p.y = fHeight - nMaxY;
        }

        m_AppointScrollView.transform.parent.localPosition = p;
    }

    private void LoadPrefebAppointBtn(int j)
    {
        GameObject prefebBtn = NGUITools.AddChild(m_AppointScrollView, m_AppointUnit);
        // The name carries the position code, which OnClickAppointPositionBtn parses back with
        // int.Parse. A code without a case gets a null label.
        prefebBtn.name = j.ToString();
        string str;
        switch (j)
        {
            case 1:
                str = StrDictionary.GetClientDictionaryString("#{1663150}");
                break;
            case 2:
                str = StrDictionary.GetClientDictionaryString("#{1663151}");
                break;
            case 3:
                str = StrDictionary.GetClientDictionaryString("#{1663152}");
                break;
            case 6:
				str = StrDictionary.GetClientDictionaryString("#{1663153}");
				break;
            default:
                str = null;
                break;
        }
        prefebBtn.transform.Find("Label").GetComponent<UILabel>().text = str;
        UIEventListener.Get(prefebBtn).onClick = OnClickAppointPositionBtn;
    }

    private void OnClickAppointPositionBtn(GameObject go)
    {
        // Codes below 7 are handled as position changes. Any other code fires
        // UIGuild_ChangeTabType with the member's group and GUID, then closes the pop-up.
        mClickedAppointBtnNum = int.Parse(go.name);

        if (mClickedAppointBtnNum < 7)
        {
            if (mClickedAppointBtnNum == 1)//转让帮主
            {
				// For code 1, the viewer is the player who steps down. Nothing is sent until the
				// confirm box's OK calls SendChangePosition.
				mDownplayerGuid = ObjManager.Instance.MainPlayer.GUID;
				ShowZongZhuBox();
            }

            if (mClickedAppointBtnNum == 2)//转让副帮主
            {
				mDownplayerGuid = 0;
				// For code 2, a confirm box naming the first current holder is shown, unless that
				// holder is the member, in which case a tip is shown. With no holder, the request
				// is sent at once. DownPlayerId is 0 in both send paths.
				if (GameManager.gameManager.GuildManager.GetNamesByPosition(2).Count != 0)
                {
					if (GameManager.gameManager.GuildManager.GetNamesByPosition(2)[0].CharGuid != mCurMemberData.CharGuid)
					{
						ShowFuZongZhuBox(GameManager.gameManager.GuildManager.GetNamesByPosition(2)[0].CharName);
					}
					else
					{
						MessageTipManager.ShowTips(3235);	//该玩家已是副帮主，无需任命
					}
				}
                else
                {
                    SendChangePosition();
                }
            }

            if (mClickedAppointBtnNum == 3)//提拔核心玩家
            {
                if (mCurMemberData.GuildPosition == 3)
                {
                    MessageTipManager.ShowTips(3235); //该玩家是核心玩家，无需任命
                }
                else if (GameManager.gameManager.GuildManager.GetNamesByPosition(3).Count == 4)
                {
                    ShowGongfengBox(GameManager.gameManager.GuildManager.GetNamesByPosition(3));
                }
                else
                    SendChangePosition();
            }

            if (mClickedAppointBtnNum == 6)//调整普通帮众
            {
                mDownplayerGuid = 0;
                SendChangePosition();
            }
        }
        else//调任分会长
        {
            CEventManager.Instance.FireEvent(EEventType.UIGuild_ChangeTabType, 2, mCurMemberData.GroupId, mCurMemberData.CharGuid);
            UIManager.CloseUI(EUIID.UI_GuildMemberPop);
        }

        // The click sound plays after every branch, including those that only show a tip.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
    }

    private void ShowZongZhuBox()
    {
        string leftStr = StrDictionary.GetClientDictionaryString("#{3215}");
        // The message is formatted with the member's name. OK sends the change, and Cancel has no
        // action.
        MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{3216}", mCurMemberData.CharName), leftStr, SendChangePosition, null);
    }

    private void ShowFuZongZhuBox(string name)
    {
        string leftStr = StrDictionary.GetClientDictionaryString("#{3217}");
        // Formatted with the member's name and then the current holder's name.
        MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{3218}", mCurMemberData.CharName, name), leftStr, SendChangePosition, null);
    }

    private void ShowGongfengBox(List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember> list)
    {
        mGongfeng.gameObject.SetActive(true);

        string content = StrDictionary.GetClientDictionaryString("#{3219}");
        mContent.text = content;
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);

        for (int i = 0; i < list.Count; i++)
        {
            if (mGongfeng.transform.GetChild(i) != null)
            {
                // Each picker child is renamed to a holder's GUID before Find uses that name in
                // its path. SendChangePosition(GameObject) later parses the name back as
                // DownPlayerId.
                mGongfeng.transform.GetChild(i).gameObject.name = list[i].CharGuid.ToString();
                mGongfeng.transform.Find(list[i].CharGuid + "/Label").GetComponent<UILabel>().text = list[i].CharName;
                UIEventListener.Get(mGongfeng.transform.Find(list[i].CharGuid.ToString()).gameObject).onClick = SendChangePosition;
            }
        }
    }

    /// <summary>
    /// Uses mDownplayerGuid, as set by the click path that led here.
    /// </summary>
    private void SendChangePosition()
    {
        Shark.GC_DispatchEventList.CG_ChangePositionGuild send = new Shark.GC_DispatchEventList.CG_ChangePositionGuild();
        send.GuildId = GameManager.gameManager.PlayerDataPool.GuildId;
        send.GuildPosition = mClickedAppointBtnNum;
        send.UpPlayerId = mCurMemberData.CharGuid;
        send.DownPlayerId = mDownplayerGuid;
        NetworkSystem.Instance.SendMessage(send);
    }

    private void SendChangePosition(GameObject go)
    {
        Shark.GC_DispatchEventList.CG_ChangePositionGuild send = new Shark.GC_DispatchEventList.CG_ChangePositionGuild();
        send.GuildId = GameManager.gameManager.PlayerDataPool.GuildId;
        send.GuildPosition = mClickedAppointBtnNum;
        send.UpPlayerId = mCurMemberData.CharGuid;
        // The stepping-down player is the picker entry clicked, whose name was set to a GUID in
        // ShowGongfengBox. The picker hides after sending.
        send.DownPlayerId = long.Parse(go.name);
        NetworkSystem.Instance.SendMessage(send);
        mGongfeng.gameObject.SetActive(false);
    }

    public void OnClickCloseGongFeng()
    {
        mGongfeng.gameObject.SetActive(false);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
    }

    public void OnClickDeleteBtn()
    {
        // The kick request is sent without confirmation, and the pop-up stays open.
        Shark.GC_DispatchEventList.CG_DeletePlayerGuild send = new Shark.GC_DispatchEventList.CG_DeletePlayerGuild();
        send.GuildId = GameManager.gameManager.PlayerDataPool.GuildId;
        send.DeletedPlayerId = mCurMemberData.CharGuid;
        NetworkSystem.Instance.SendMessage(send);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
    }

    public override void Dispose()
    {
        // Mirrors Awake: the data handler is dropped first, then both activation listeners.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_Send_ActiveComponent, HandleOnEnable);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_SendDestroy_ActiveComponent, HandleOnDisable);
	}
    #endregion
}
