/*
 * Drives a team-invite popup with three tabs (friends, players in the same scene, guild members),
 * each backed by a cached player list and a refresh deadline keyed by TeamInviteListType. Tab
 * clicks go through OnLeftBtnClick to ShowInviteList, which discards a tab's cache once its
 * deadline has passed and rebuilds it. Friend and guild lists are built at once from manager data.
 * The same-scene list is requested from TeamManager and arrives later through the registered event
 * in OnGetSameSceneUserInfo. UpdateUserList draws the current list into pooled grid rows named by
 * their index, and OnInviteBtnClick maps a clicked row back to that index to send an invite.
 */
using UnityEngine;
using System.Collections.Generic;

using Shark;
using ixlavo.hotfix;

public class TeamInvitePanelUILogic : ComponentBase {

    /// <summary>
    /// Values 1 to 3 are the tab types, and Awake creates a cache entry for each of them but none
    /// for Invalid, so ShowInviteList returns at once for Invalid.
    /// </summary>
    public enum TeamInviteListType : int {
        Invalid = 0,
        Friend,
        SameScene,
        Guild,
    }

    public GameObject UserInfo;
    public UIGrid UserList;
    public UIScrollView ScrollView;
    public UIButton[] BtnList;
    public GameObject DianFengLevelPrefab;
    /// <summary>
    /// Seconds a tab's cached list stays valid before ShowInviteList clears and rebuilds it.
    /// </summary>
    private float RefreshTime = 5f;
    private TeamInviteListType InviteType;
    /// <summary>
    /// Per-tab cached player lists, filled in place by ShowInviteList and OnGetSameSceneUserInfo,
    /// so m_CurList can be the same object as one of these lists.
    /// </summary>
    private Dictionary<TeamInviteListType, List<GC_DispatchEventList.GC_SearchFriend_Ret.SameSceneUserInfo>> m_UserInfoDic = new Dictionary<TeamInviteListType, List<GC_DispatchEventList.GC_SearchFriend_Ret.SameSceneUserInfo>>();
    /// <summary>
    /// Per-tab Time.time deadline after which the cached list is discarded; -1 marks a tab as never
    /// loaded, which always counts as expired.
    /// </summary>
    private Dictionary<TeamInviteListType, float> m_UserInfoTime= new Dictionary<TeamInviteListType, float>();

    /// <summary>
    /// List last drawn by UpdateUserList; row names are indices into it, which OnInviteBtnClick
    /// relies on.
    /// </summary>
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SameSceneUserInfo> m_CurList;

    private FriendManager FriendManager
    {
        get { return GameManager.gameManager.FriendManager;  }
    }

    private TeamManager TeamManager
    {
        get { return GameManager.gameManager.TeamManager;  }
    }
	// Use this for initialization
	public override void Awake () 
    {
        // InitAttr replaces both dictionaries with empty ones, so the per-tab entries have to be
        // added after this call.
        InitAttr();

        m_UserInfoDic.Clear();
        m_UserInfoTime.Clear();
        // Walks enum values 1 to 3 (Friend to Guild); an enum value placed after Guild would get
        // no cache entry unless this bound changes.
        for (int i = 1; i <= (int)TeamInviteListType.Guild; ++i)
        {
            m_UserInfoDic.Add((TeamInviteListType)i, new List<GC_DispatchEventList.GC_SearchFriend_Ret.SameSceneUserInfo>());
            m_UserInfoTime.Add((TeamInviteListType)i, -1f);
        }

        // Registers the same-scene list listener as part of setup; Dispose unregisters it by
        // calling OnDisable.
        OnEnable();
	}

    public override void Dispose()
    {
        // Unregisters first so a late same-scene reply cannot reach OnGetSameSceneUserInfo after
        // the fields below are nulled.
        OnDisable();
        UserInfo = null;
        UserList = null;
        ScrollView = null;
        BtnList = null;
        DianFengLevelPrefab = null;
        m_UserInfoDic = null;
        m_UserInfoTime = null;
        m_CurList = null;
    }

    void InitAttr()
    {
        // AttributeList slots are positional: 0 row template, 1 grid, 2 scroll view, 3 to 5 tab
        // buttons, 6 level prefab; reordering them in the prefab changes what each field receives.
        AttributeList attr = rootObj.GetComponent<AttributeList>();
        UserInfo = attr.m_lstGameObj[0];
        UserList = attr.m_lstGameObj[1].GetComponent<UIGrid>();
        ScrollView = attr.m_lstGameObj[2].GetComponent<UIScrollView>();
        BtnList = new UIButton[3];
        BtnList[0] = attr.m_lstGameObj[3].GetComponent<UIButton>();
        BtnList[1] = attr.m_lstGameObj[4].GetComponent<UIButton>();
        BtnList[2] = attr.m_lstGameObj[5].GetComponent<UIButton>();
        DianFengLevelPrefab = attr.m_lstGameObj[6];

        InviteType = TeamInviteListType.Invalid;
        RefreshTime = 5f;
        m_UserInfoDic = new Dictionary<TeamInviteListType, List<GC_DispatchEventList.GC_SearchFriend_Ret.SameSceneUserInfo>>();
        m_UserInfoTime = new Dictionary<TeamInviteListType, float>();
        m_CurList = null;

        // Listeners go on m_lstUIButton 0 to 2, while OnLeftBtnClick identifies the tab by
        // comparing against BtnList from m_lstGameObj 3 to 5, so both lists must refer to the same
        // tab objects in the same order.
        for (int i = 0; i < 3; ++i)
        {
            UIEventListener.Get(attr.m_lstUIButton[i].gameObject).onClick = OnLeftBtnClick;
        }

        // Slot 3 of m_lstUIButton is the close button.
        EventDelegate.Add(attr.m_lstUIButton[3].onClick, OnCloseButtonClick);
    }

    void OnEnable()
    {
        CEventManager.Instance.RegisterEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.SameSceneUserInfo>>((EEventType)EventIDDefine.GameTeamSameSceneUserListUpdate, OnGetSameSceneUserInfo);
    }

    void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.SameSceneUserInfo>>((EEventType)EventIDDefine.GameTeamSameSceneUserListUpdate, OnGetSameSceneUserInfo);
    }

    public void OnLeftBtnClick(GameObject go)
    {
        // Re-enables every tab, then disables only the clicked one so it reads as selected and
        // cannot be clicked again.
        ClearAllButton();

        // Stays 0 when the sender matches no tab button, which opens the Friend tab.
        int nIndex = 0;
        for (int i = 0; i < BtnList.Length; ++i)
        {
            if (go == BtnList[i].gameObject)
            {
                BtnList[i].isEnabled = false;
                nIndex = i;
            }
        }

        if (nIndex == 0)
        {
            ShowInviteList(TeamInviteListType.Friend);
        }
        else if (nIndex == 1)
        {
            ShowInviteList(TeamInviteListType.SameScene);
        }
        else
        {
            ShowInviteList(TeamInviteListType.Guild);
        }
    }

    /// <summary>
    /// Plays the pop-in animation, then opens the Friend tab by simulating a click on the first tab
    /// button.
    /// </summary>
    public void Init()
    {
        UIAnimationUtil.AddPopUIAnimation(1, rootObj);

        OnLeftBtnClick(BtnList[0].gameObject);
    }

    private void ClearAllButton()
    {
        for (int i = 0; i < BtnList.Length; ++i)
        {
            BtnList[i].isEnabled = true;
        }
    }

    public void ShowInviteList(TeamInviteListType type)
    {
        // Hides all rows first, so any early return below leaves the panel empty rather than still
        // showing the previous tab.
        ClearRightPanle();

        InviteType = type;
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SameSceneUserInfo> list = null;
        if (!m_UserInfoDic.TryGetValue(type, out list))
        {
            return;
        }

        if (list == null)
            return;

        // While the main player is in another world, only the same-scene tab can show anything.
        if (GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.IsInOtherWorld && type != TeamInviteListType.SameScene)
        {
            return;
        }

        // Example with RefreshTime 5: the first show at Time.time 12 finds -1, sets the deadline
        // to 17 and clears; a show at 15 reuses the cache; at 18 it expires and reloads.
        if (m_UserInfoTime[type] < Time.time)
        {
            m_UserInfoTime[type] = Time.time + RefreshTime;
            list.Clear();
        }

        // An empty list is rebuilt even inside the refresh window, so a tab that had nobody is
        // queried again on every show.
        if (list.Count <= 0)
        {
            if (type == TeamInviteListType.Friend)
            {
                list.AddRange(GetFriendList());
            }
            else if (type == TeamInviteListType.SameScene)
            {
                // The reply is asynchronous, so nothing is drawn here; OnGetSameSceneUserInfo
                // draws the list when it arrives if this tab is still selected.
                TeamManager.RequestSameSceneUserList();
                return;
            }
            else if (type == TeamInviteListType.Guild)
            {
                list.AddRange(GetGuildList());
            }
        }

        UpdateUserList(list);
    }

    public void OnInviteBtnClick(GameObject go)
    {
        // The click comes from the InviteBtn child, so its parent is the row, whose name
        // UpdateUserList set to the row's index in m_CurList.
        go = go.transform.parent.gameObject;
        int nIndex = -1;
        if (!int.TryParse(go.name, out nIndex))
        {
            return;
        }

        if (nIndex < 0 || nIndex >= m_CurList.Count)
        {
            return;
        }

        // Invites by the entry's Guid and Name; the entry itself stays in m_CurList.
        TeamManager.RequestInvitePlayer(m_CurList[nIndex].Guid, m_CurList[nIndex].Name);

        // 修改位置
        go.transform.parent = null;
        // Detaching and re-attaching moves the row to the last sibling, so hidden rows gather at
        // the end of the grid; row names stay the same, so the other rows still map to their
        // indices.
        go.transform.parent = UserList.transform;
        go.SetActive(false);
        UserList.Reposition();
    }

    public void OnCloseBtnClick()
    {
        UIAnimationUtil.CommonCloseUI(rootObj, OnClose);
    }

    void OnClose()
    {
        rootObj.SetActive(false);
    }

    public void OnCloseButtonClick()
    {
        // Plays a fixed sound effect, then starts the close animation with OnClose, which hides
        // the root object, as its callback.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);

        OnCloseBtnClick();
    }

    void UpdateUserList(List<GC_DispatchEventList.GC_SearchFriend_Ret.SameSceneUserInfo> list)
    {
        // Keeps the list by reference, so later in-place changes to a cached list also change what
        // OnInviteBtnClick indexes.
        m_CurList = list;

        int nCount = 0;
        UISprite icon = null;
        for (int i = 0; i < m_CurList.Count; ++i)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SameSceneUserInfo info = m_CurList[i];

            GameObject goChild = null;
            // Existing grid children are reused by position and extra rows are cloned from the
            // UserInfo template, so the pool of rows only grows.
            if (i < UserList.transform.childCount)
            {
                goChild = UserList.transform.GetChild(i).gameObject;
                goChild.SetActive(true);
            }

            if (goChild == null)
            {
                goChild = GameObject.Instantiate(UserInfo);
                goChild.transform.parent = UserList.transform;
                goChild.transform.localPosition = Vector3.zero;
                goChild.transform.localRotation = Quaternion.identity;
                goChild.transform.localScale = Vector3.one;                
            }
            // The row name is its index in m_CurList, which OnInviteBtnClick parses back.
            goChild.name = i.ToString();
            ++nCount;


            Transform child = goChild.transform.Find("HeadInfo");
            if (child != null)
            {
                //icon
                icon = child.GetComponent<UISprite>();
                // The head icon comes from a chain of table lookups: occupation, then role base,
                // then character model; a missing row or an id of -1 at any step leaves the sprite
                // as it was, which in a reused row can be a previous player's.
                Tab_OccupationBase occupationData = DataInstance<Tab_OccupationBase>.Instance.GetDataById(info.MenPai);
                if (occupationData != null && occupationData.RoleBaseId != -1)
                {
                    Tab_RoleBaseAttr roleBase = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(occupationData.RoleBaseId);
                    if (roleBase != null && roleBase.CharModelID != -1)
                    {
                        Tab_CharModel modelData = DataInstance<Tab_CharModel>.Instance.GetDataById(roleBase.CharModelID);
                        if (modelData != null)
                        {
                            UIManager.SetSprite(icon, modelData.HeadPic);
                        }
                    }
                }
            }

            child = goChild.transform.Find("Name");
            if (child != null)
            {
                UIManager.SetLabel(child.GetComponent<UILabel>(), info.Name);
            }

            child = goChild.transform.Find("Level");
            if (child != null)
            {
                GameObject goTemp = null;
                // The level display is instantiated under the Level node only once, then reused as
                // that node's first child.
                if (child.childCount <= 0)
                {
                    goTemp = GameObject.Instantiate(DianFengLevelPrefab, child) as GameObject;
                }
                else
                {
                    goTemp = child.GetChild(0).gameObject;
                }

                CheckAndAddComp<DianFengLevelLogic>(goTemp, true).SetLevel(info.Level, true, 18);
            }

            child = goChild.transform.Find("Realm");
            if (child != null)
            {
                //icon
                icon = child.GetComponent<UISprite>();
                UIManager.SetSprite(icon, UITool.GetJingJieSprite(info.Realm));
            }

            child = goChild.transform.Find("MenPai");
            if (child != null)
            {
                //icon
                icon = child.GetComponent<UISprite>();
                UIManager.SetSprite(icon, Utils.GetTeamMemPaiSprite(info.MenPai));
            }

            child = goChild.transform.Find("InviteBtn");
            if (child != null)
            {
                // Assigning onClick replaces any earlier handler, so reused rows do not accumulate
                // listeners.
                UIEventListener.Get(child.gameObject).onClick = OnInviteBtnClick;
            }
        }

        // Hides rows left over from a longer previous list.
        for (int i = nCount; i < UserList.transform.childCount; ++i)
        {
            UserList.transform.GetChild(i).gameObject.SetActive(false);
        }

        UserList.Reposition();
        ScrollView.ResetPosition();
    }

    void ClearRightPanle()
    {
        for (int i = 0; i < UserList.transform.childCount; ++i)
        {
            UserList.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    void OnGetSameSceneUserInfo(List<GC_DispatchEventList.GC_SearchFriend_Ret.SameSceneUserInfo> list)
    {
        // 去掉已经入队的玩家
        for (int i = list.Count - 1; i >= 0; --i)
        {
            // Walks backwards so RemoveAt does not shift entries not yet visited; players already
            // in the team are removed from the event's list itself.
            if (TeamManager.GetMemberByGuid(list[i].Guid) != null)
            {
                list.RemoveAt(i);
            }
        }

        List<GC_DispatchEventList.GC_SearchFriend_Ret.SameSceneUserInfo> info = null;
        if (!m_UserInfoDic.TryGetValue(TeamInviteListType.SameScene, out info))
        {
            return;
        }

        // Copies into the cached list instead of keeping the event's list, so the cache keeps the
        // same list object.
        info.Clear();
        info.AddRange(list);

        // Restarts the refresh window from the reply's arrival time.
        m_UserInfoTime[TeamInviteListType.SameScene] = Time.time + RefreshTime;

        // The cache is updated even while another tab is showing, so opening the same-scene tab
        // within RefreshTime draws it without a new request.
        if (InviteType != TeamInviteListType.SameScene)
        {
            return;
        }

        // 排序
        SortSameSceneUserList(info);
        UpdateUserList(info);
    }

    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SameSceneUserInfo> GetFriendList()
    {
        // Collects online friends who are not already team members, at most 30; the cap is tested
        // before the team check, so only added entries count toward it.
        Dictionary<long, FriendUnit>.Enumerator iter = GameManager.gameManager.FriendManager.FriendDict.GetEnumerator();
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SameSceneUserInfo> list = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SameSceneUserInfo>();
        while (iter.MoveNext())
        {
            if (!iter.Current.Value.IsOnline)
            { 
                continue;
            }

            if (list.Count >= 30)
                break;

            if (TeamManager.GetMemberByGuid(iter.Current.Key) != null)
            {
                continue;
            }

            GC_DispatchEventList.GC_SearchFriend_Ret.SameSceneUserInfo info = new GC_DispatchEventList.GC_SearchFriend_Ret.SameSceneUserInfo();
            info.Guid = iter.Current.Key;
            info.Name = iter.Current.Value.Name;
            info.Level =  iter.Current.Value.Level;
            info.MenPai = iter.Current.Value.Menpai;
            info.Realm = iter.Current.Value.RealmLvl;
            info.Occupation = -1;
            // 从高到低排序
            bool bAdd = false;
            // Inserts before the first entry with a lower level, keeping descending order with
            // equal levels in arrival order; for example, levels 50, 40 plus a new 45 give 50, 45,
            // 40.
            for (int i = 0; i < list.Count; ++i)
            {
                if (list[i].Level < info.Level)
                {
                    list.Insert(i, info);
                    bAdd = true;
                    break;
                }
            }
            if (!bAdd)
            {
                list.Add(info);
            }
        }
        iter.Dispose();

        return list;
    }

    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SameSceneUserInfo> GetGuildList()
    {
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SameSceneUserInfo> list = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SameSceneUserInfo>();
        // A negative GuildId means no guild, which gives an empty tab.
        if (GameManager.gameManager.PlayerDataPool.GuildId < 0)
        {
            return list;
        }

        Dictionary<long, GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember>.Enumerator iter = GameManager.gameManager.GuildManager.GuildContainerForMem.GuildMemberDict.GetEnumerator();
        while (iter.MoveNext())
        {
            if (!iter.Current.Value.IsOnline)
                continue;

            // Skips the main player, who also appears in the guild roster.
            if (iter.Current.Value.CharGuid == Singleton<ObjManager>.Instance.MainPlayer.GUID)
            {
                continue;
            }

            if (TeamManager.GetMemberByGuid(iter.Current.Value.CharGuid) != null)
            {
                continue;
            }
            // Tested after the filters, so only added entries count toward the 30 cap.
            if (list.Count >= 30)
                break;

            GC_DispatchEventList.GC_SearchFriend_Ret.SameSceneUserInfo info = new GC_DispatchEventList.GC_SearchFriend_Ret.SameSceneUserInfo();
            info.Guid = iter.Current.Key;
            info.Name = iter.Current.Value.CharName;
            info.Level = iter.Current.Value.CharLevel;
            info.MenPai = iter.Current.Value.MenPai;
            info.Realm = iter.Current.Value.RealmBigLevel;
            info.Occupation = -1;
            // 从高到低排序
            bool bAdd = false;
            for (int i = 0; i < list.Count; ++i)
            {
                if (list[i].Level < info.Level)
                {
                    list.Insert(i, info);
                    bAdd = true;
                    break;
                }
            }
            if (!bAdd)
            {
                list.Add(info);
            }
        }
        iter.Dispose();
        return list;
    }

    void SortSameSceneUserList(List<GC_DispatchEventList.GC_SearchFriend_Ret.SameSceneUserInfo> list)
    {
        // Exchange sort by level, highest first, and not stable; for example, 30, 50, 40: pass i=0
        // swaps to 50, 30, 40, and pass i=1 swaps to 50, 40, 30.
        for (int i = 0; i < list.Count; ++i)
        {
            for (int j = i + 1; j < list.Count; ++j)
            {
                if (list[i].Level < list[j].Level)
                {
                    GC_DispatchEventList.GC_SearchFriend_Ret.SameSceneUserInfo temp = list[i];
                    list[i] = list[j];
                    list[j] = temp;
                }
            }
        }
    }
}
