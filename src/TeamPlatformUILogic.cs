/*
 * Drives a team-finding panel: a left table of platform target items built from the
 * Tab_TeamPlatform table, and a right grid of team rows for the selected target. Choosing a child
 * target sets CurTargetId, refreshes the auto-match buttons, and then either redraws a cached team
 * list or asks TeamManager for one. Replies arrive through the ET_On_TeamInfoList event into
 * GetTeamInfoList, which caches the list, stamps the time and renders it. Every frame, Update
 * counts down the refresh button lockout and polls the auto-match count. InitAttr must run first,
 * because every widget field is read from AttributeList slots by index.
 */
using Shark;
using ixlavo.hotfix;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Awake, Update and Dispose are ComponentBase overrides. Every event registered in Awake is
/// unregistered in Dispose with the same delegate.
/// </summary>
public class TeamPlatformUILogic : ComponentBase
{
    /// <summary>
    /// These public references are overwritten in InitAttr from AttributeList slots 0 to 13 and set
    /// to null in Dispose.
    /// </summary>
    public GameObject PlatformItemPrefab;
    public GameObject TeamItemPrefab;

    public UIScrollView PlatformItemScrollView;
    public UITable PlatformInfoList;

    public UIScrollView TeamInfoScrollView;
    public UIGrid TeamInfoList;

    public UILabel TargetLabel;
    public GameObject NoTeam;

    public GameObject AutoMatchBtn;
    public GameObject CancleAutoMatchBtn;

    public UIButton RefreshBtn;
    public UILabel RefreshBtnLabel;

    public UILabel AutoMatchTeamCount;
    public GameObject DianFengLevelPrefab;

    /// <summary>
    /// -1 is also the id of the first platform item built in Awake, and UpdateAutoMatchBtn hides
    /// both match buttons while it is selected.
    /// </summary>
    private int CurTargetId = -1;

    /// <summary>
    /// Cache of team lists keyed by target id, filled by GetTeamInfoList. OnInfoItemChildBtnClick
    /// reuses an entry unless UpdateTargetRequestTime has dropped it as stale.
    /// </summary>
    private Dictionary<int, List<GC_DispatchEventList.GC_SearchFriend_Ret.TeamInfo>> TeamInfoDic = new Dictionary<int, List<GC_DispatchEventList.GC_SearchFriend_Ret.TeamInfo>>();
    /// <summary>
    /// Time of the last list reply for each target, compared against RefreshDuration to decide
    /// whether the cache is stale.
    /// </summary>
    private Dictionary<int, float> TeamInfoTimeDic = new Dictionary<int, float>();

    /// <summary>
    /// The refresh button stays disabled for RefreshDuration seconds after a click, counted from
    /// RefreshStartTime.
    /// </summary>
    private float RefreshStartTime = 0;
    private float RefreshDuration = 5.0f;
    /// <summary>
    /// Update requests the auto-match count again once GetCountDuration seconds have passed since
    /// GetCountStarTime.
    /// </summary>
    private float GetCountStarTime = 0;
    private float GetCountDuration = 2.0f;

    /// <summary>
    /// Holds only top-level items: ids with no table row or with ClassID 0. Child targets hang
    /// under their parent item via AddChild.
    /// </summary>
    private Dictionary<int, TeamPlatformItemUILogic> PlatformItemDic = new Dictionary<int, TeamPlatformItemUILogic>();

    /// <summary>
    /// Resolved from GameManager on every access instead of being stored.
    /// </summary>
    private TeamManager TeamManager 
    { 
        get
        {
            return GameManager.gameManager.TeamManager;
        }
    }

    private Games.LogicObj.Obj_MainPlayer vMainPlayer
    {
        get
        {
            return ObjManager.Instance.MainPlayer;
        }
    }

    /// <summary>
    /// Pixel sizes for the scroll math: OffsetY per top-level row, ChildOffsetY per child row, and
    /// ScrollViewHeight as the visible height.
    /// </summary>
    private int OffsetY = 62;
    private int ChildOffsetY = 58;

    private int ScrollViewHeight = 450;

    /// <summary>
    /// Sprite names that UpdateTeamList picks for a member level, depending on whether the level is
    /// above 370.
    /// </summary>
    private string DianFengLvl = "DianFengLvl_00";
    private string NormalLvl = "DianFengLvl_01";

    public override void Awake()
    {
        // Widgets, dictionaries and button callbacks must exist before any items are created.
        InitAttr();

        // The -1 item is created before any table rows. It is the only item built when
        // Utils.IsInOtherWorld is true.
        CreatePlatformItem(-1);
        // A child row is attached only if its parent's item was already created earlier in this
        // loop; otherwise CreatePlatformItem drops it.
        if (!Utils.IsInOtherWorld())
            foreach (int nId in DataInstance<Tab_TeamPlatform>.Instance.GetData().Keys)
                CreatePlatformItem(nId);

        // The parameterless Init runs after every child has been added to its parent item.
        foreach (TeamPlatformItemUILogic item in PlatformItemDic.Values)
            item.Init();

        CEventManager.Instance.RegisterEvent<int, List<GC_DispatchEventList.GC_SearchFriend_Ret.TeamInfo>>(EEventType.ET_On_TeamInfoList, GetTeamInfoList);
        CEventManager.Instance.RegisterEvent<int, int, int>(EEventType.ET_On_CountInfoUpdate, UpdateAutoMatchTeamCount);
        CEventManager.Instance.RegisterEvent(EEventType.ET_AutoMacthTimeOutCancleBtnClick, OnAutoMatchTimeOutCancle);
        CEventManager.Instance.RegisterEvent<int>(EEventType.ET_SwitchWindow, SetListPosition);
        CEventManager.Instance.RegisterEvent<int>(EEventType.ET_AutoFindTeam, AutoFindTean);

        // Called directly so the panel state is set up on first creation as well.
        OnEnable();
    }

    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent<int, List<GC_DispatchEventList.GC_SearchFriend_Ret.TeamInfo>>(EEventType.ET_On_TeamInfoList, GetTeamInfoList);
        CEventManager.Instance.UnRegisterEvent<int, int, int>(EEventType.ET_On_CountInfoUpdate, UpdateAutoMatchTeamCount);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_AutoMacthTimeOutCancleBtnClick, OnAutoMatchTimeOutCancle);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ET_SwitchWindow, SetListPosition);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ET_AutoFindTeam, AutoFindTean);

        // After this the dictionaries are null, so Update and the handlers must not run again on
        // this instance.
        OnDisable();
        PlatformItemPrefab = null;
        TeamItemPrefab = null;
        PlatformItemScrollView = null;
        PlatformInfoList = null;
        TeamInfoScrollView = null;
        TeamInfoList = null;
        TargetLabel = null;
        NoTeam = null;
        AutoMatchBtn = null;
        CancleAutoMatchBtn = null;
        RefreshBtn = null;
        RefreshBtnLabel = null;
        AutoMatchTeamCount = null;
        DianFengLevelPrefab = null;
        TeamInfoDic = null;
        TeamInfoTimeDic = null;
        PlatformItemDic = null;
        DianFengLvl = null;
        NormalLvl = null;
    }

    private void InitAttr()
    {
        // Slot layout: 0 platform prefab, 1 team row prefab, 2 and 3 the platform scroll view and
        // table, 4 and 5 the team scroll view and grid, 6 target label, 7 empty-list object, 8 and
        // 9 the match and cancel buttons, 10 and 11 the refresh button and its label, 12 count
        // label, 13 level prefab.
        AttributeList attrList = rootObj.GetComponent<AttributeList>();

        PlatformItemPrefab = attrList.m_lstGameObj[0];
        TeamItemPrefab = attrList.m_lstGameObj[1];

        PlatformItemScrollView = attrList.m_lstGameObj[2].GetComponent<UIScrollView>();
        PlatformInfoList = attrList.m_lstGameObj[3].GetComponent<UITable>();

        TeamInfoScrollView = attrList.m_lstGameObj[4].GetComponent<UIScrollView>();
        TeamInfoList = attrList.m_lstGameObj[5].GetComponent<UIGrid>();

        TargetLabel = attrList.m_lstGameObj[6].GetComponent<UILabel>();
        NoTeam = attrList.m_lstGameObj[7];

        AutoMatchBtn = attrList.m_lstGameObj[8];
        CancleAutoMatchBtn = attrList.m_lstGameObj[9];

        RefreshBtn = attrList.m_lstGameObj[10].GetComponent<UIButton>();
        RefreshBtnLabel = attrList.m_lstGameObj[11].GetComponent<UILabel>();

        AutoMatchTeamCount = attrList.m_lstGameObj[12].GetComponent<UILabel>();

        DianFengLevelPrefab = attrList.m_lstGameObj[13];

        // Every field is reset to its default here, so a reused component starts from the same
        // state as a fresh one.
        CurTargetId = -1;
        TeamInfoDic = new Dictionary<int, List<GC_DispatchEventList.GC_SearchFriend_Ret.TeamInfo>>();
        TeamInfoTimeDic = new Dictionary<int, float>();
        PlatformItemDic = new Dictionary<int, TeamPlatformItemUILogic>();
        RefreshStartTime = 0;
        RefreshDuration = 5.0f;
        GetCountStarTime = 0;
        GetCountDuration = 2.0f;
        OffsetY = 62;
        ChildOffsetY = 58;
        ScrollViewHeight = 450;
        DianFengLvl = "DianFengLvl_00";
        NormalLvl = "DianFengLvl_01";

        // Button slots 0 to 3 map to create team, auto match, cancel auto match and refresh.
        EventDelegate.Add(attrList.m_lstUIButton[0].onClick, new EventDelegate.Callback(OnCreateTeamBtnClick));
        EventDelegate.Add(attrList.m_lstUIButton[1].onClick, new EventDelegate.Callback(OnAutoMatchBtnClick));
        EventDelegate.Add(attrList.m_lstUIButton[2].onClick, new EventDelegate.Callback(OnCancleAutoMatchBtnClick));
        EventDelegate.Add(attrList.m_lstUIButton[3].onClick, new EventDelegate.Callback(OnRefreshBtnClick));
    }

    public void OnEnable()
    {
        // The target is taken from the current auto-match target first, so SetListPosition expands
        // and scrolls to it.
        OnPanelEnable();
        SetListPosition(CurTargetId);
    }

    public void OnDisable()
    {

    }

    public override void Update()
    {
        // Both steps read Time.time, so the countdown and the polling advance only while Update is
        // called.
        UpdateRefreshBtn();
        UpdateRequestAutoMatchCount();
    }

    public void OnInfoItemBtnCLick(GameObject go)
    {
        // Item objects are named after their target id in CreatePlatformItem, so the id is read
        // back from the name.
        int nId = -1;
        if (!int.TryParse(go.name, out nId))
            return;
        TeamPlatformItemUILogic item = null;
        if (!PlatformItemDic.TryGetValue(nId, out item))
            return;

        // Counts the visible items that come before the clicked one in dictionary enumeration
        // order, and collapses every other visible item.
        int nFrontShowingActive = 0;
        bool bBeyond = false;
        foreach (var kv in PlatformItemDic)
        {
            if (kv.Value.Active)
            {
                if (nId == kv.Key )
                    bBeyond = true;
                else
                {
                    if(!bBeyond)
                        ++nFrontShowingActive;
                    kv.Value.SetChildList(false);
                }
            }
        }
        item.SetChildList(true);
        // The table is laid out once before the offset so the opened child list is measured, and
        // again after it.
        PlatformInfoList.Reposition();
        if(item.ChildList.childCount > 0 && item.ChildList.gameObject.activeSelf)
            UIManager.SetScrollViewOffset(PlatformItemScrollView, OffsetY * nFrontShowingActive);
        PlatformInfoList.Reposition();
    }

    public void OnInfoItemChildBtnClick(GameObject go)
    {
        int nId = -1;
        if (!int.TryParse(go.name, out nId))
            return;

        // Clears the child state on every item before the new target takes over.
        foreach (TeamPlatformItemUILogic item in PlatformItemDic.Values)
            item.SetChildFalse();

        CurTargetId = nId;
        UpdateAutoMatchBtn();
        // This must run before the cache check, so a list older than RefreshDuration is dropped
        // and requested again.
        UpdateTargetRequestTime(CurTargetId);
        if (!TeamInfoDic.ContainsKey(CurTargetId))
            this.TeamManager.RequestTeamInfoList(CurTargetId);
        else
            UpdateTeamList(TeamInfoDic[CurTargetId]);

        Tab_TeamPlatform tabPlatform = DataInstance<Tab_TeamPlatform>.Instance.GetDataById(CurTargetId);
        if (null != tabPlatform)
        {
            UIManager.SetLabel(TargetLabel, tabPlatform.Name);
        }
        else
        {
            // Used when the id has no table row, as for the -1 item.
            UIManager.SetLabel(TargetLabel, StrDictionary.GetClientDictionaryString("#{1672068}"));
        }
    }

    public void OnApplyBtnClick(GameObject go)
    {
        // The clicked object is the ApplyBtn, and its parent row is named after the team id.
        go = go.transform.parent.gameObject;

        int nTeamId = -1;
        if (!int.TryParse(go.name, out nTeamId))
            return;

        // A player already in another team gets a confirm box that calls RequestJoinTeamByTeamId
        // with this team id. A click on the player's own team does nothing.
        if (vMainPlayer.IsInTeam())
        {
            if (vMainPlayer.TeamId != nTeamId)
                MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{1052}"), null, new MessageBoxLogic.OnOKClickParam(TeamManager.RequestJoinTeamByTeamId), null, nTeamId, null);
            return;
        }

        this.TeamManager.RequestJoinTeam(nTeamId);
        // The button is greyed out locally after the request. UpdateTeamList enables it again when
        // the row is redrawn.
        Transform tran = go.transform.Find("ApplyBtn");
        if (tran != null)
        {
            UIButton button = tran.GetComponent<UIButton>();
            if (button != null)
                button.isEnabled = false;
            SetApplyBtn(tran, false);
        }
    }

    public void OnCreateTeamBtnClick()
    {
        if (vMainPlayer.IsInTeam())
        {
            MessageTipManager.ShowTips(1090);
            return;
        }

        // Uses CurTargetId as it stands, which may be -1.
        this.TeamManager.RequestBuildTeam(CurTargetId);
    }

    public void OnAutoMatchBtnClick()
    {
        if (vMainPlayer.IsInTeam())
        {
            MessageTipManager.ShowTips(1091);
            return;
        }
        // A second request for the target already being matched is skipped.
        if (TeamManager.UserAutoMatchTargetId == CurTargetId)
            return;

        this.TeamManager.RequestUserAutoMatch(CurTargetId);
    }

    public void OnCancleAutoMatchBtnClick()
    {
        if (vMainPlayer.IsInTeam())
            return;
        // Cancelling only applies when the shown target is the one being matched.
        if (TeamManager.UserAutoMatchTargetId != CurTargetId)
            return;

        SetAutoMatch(TeamManager.UserAutoMatchTargetId, false);
        vMainPlayer.OnUserCancleAutoMatch();
        UpdateAutoMatchBtn();
    }

    public void OnRefreshBtnClick()
    {
        this.TeamManager.RequestTeamInfoList(CurTargetId);
        // UpdateRefreshBtn enables the button again and restores its label once RefreshDuration
        // has passed.
        RefreshStartTime = Time.time;
        RefreshBtn.isEnabled = false;
    }

    private void OnPanelEnable()
    {
        CurTargetId = this.TeamManager.UserAutoMatchTargetId;
        // Marks the auto-match target on every item. The count label is then shown with zeros
        // until a polled reply arrives.
        SetAutoMatch(CurTargetId, true);
        UpdateAutoMatchTeamCount(CurTargetId, 0, 0);
    }

    private void CreatePlatformItem(int nTargetId)
    {
        // Ids that TeamManager rejects get no item, either top-level or child.
        if (!TeamManager.CanAddTargetList(nTargetId))
            return;

        GameObject childItem = null;

        Tab_TeamPlatform tabPlatform = DataInstance<Tab_TeamPlatform>.Instance.GetDataById(nTargetId);
        // With no table row or ClassID 0, the id becomes a top-level item. Otherwise it is a child
        // of the item whose id equals ClassID.
        if (null == tabPlatform || tabPlatform.ClassID == 0)
        {

            childItem = GameObject.Instantiate(PlatformItemPrefab) as GameObject;
            if (childItem == null)
                return;
            // The name carries the id for the click handlers and for the name match in
            // SetListPosition.
            childItem.name = nTargetId.ToString();

            TeamPlatformItemUILogic compItem = this.CheckAndAddComp<TeamPlatformItemUILogic>(childItem);
            if (!PlatformItemDic.ContainsKey(nTargetId))
                PlatformItemDic.Add(nTargetId, compItem);

            Transform tranItem = childItem.transform;
            // Placed under the table with its transform reset, so the table's layout alone decides
            // its position.
            tranItem.parent = PlatformInfoList.transform;
            tranItem.localPosition = Vector3.zero;
            tranItem.localRotation = Quaternion.identity;
            tranItem.localScale = Vector3.one;

            compItem.Init(nTargetId, new TeamPlatformItemUILogic.MainClick(OnInfoItemBtnCLick), new TeamPlatformItemUILogic.ChildClick(OnInfoItemChildBtnClick), StrDictionary.GetClientDictionaryString("#{1672069}"));
        }
        else
        {
            // If the parent item does not exist yet, the child target is silently dropped.
            if (PlatformItemDic.ContainsKey(tabPlatform.ClassID))
            {
                PlatformItemDic[tabPlatform.ClassID].AddChild(nTargetId);
            }
        }
    }    

    private void UpdateTeamList(List<GC_DispatchEventList.GC_SearchFriend_Ret.TeamInfo> lstTeamInfo)
    {
        // Sorts in place. When the list came from TeamInfoDic, the cached list is reordered as
        // well.
        SortTeamInfo(lstTeamInfo);

        int nCount = 0;

        Transform tranItem = null;
        Transform tranChild = null; 
        Transform tranChildItem = null;
        UILabel label = null;
        UISprite sprite = null;

        for (int i = 0; i < lstTeamInfo.Count; i++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.TeamInfo info = lstTeamInfo[i];
            GameObject go = null;
            // Rows are reused by index from existing grid children and instantiated only when the
            // grid runs out.
            if (TeamInfoList.transform.childCount > nCount)
            {
                go = TeamInfoList.transform.GetChild(nCount).gameObject as GameObject;
                go.gameObject.SetActive(true);
            }
            if (go == null)
                go = GameObject.Instantiate(TeamItemPrefab, TeamInfoList.transform) as GameObject;
            // A team with no members is skipped without advancing nCount, so the next team reuses
            // the same row.
            if (info.MemPaiList.Count <= 0)
            {
                Debug.LogError("TeamInfo MemPaiList Count is 0!");
                continue;
            }

            go.name = info.TeamId.ToString();
            tranItem = go.transform;

            tranChild = tranItem.Find("HeadIcon");
            if (tranChild != null)
            {
                sprite = tranChild.GetComponent<UISprite>();
                // Head icon chain: the first member's occupation gives a default model, and that
                // model gives the head picture.
                Tab_OccupationBase tabOccu = DataInstance<Tab_OccupationBase>.Instance.GetDataById(info.MemPaiList[0]);
                if (null != tabOccu)
                {
                    Tab_CharModel tabModel = DataInstance<Tab_CharModel>.Instance.GetDataById(tabOccu.DefaultModel);
                    if (null != tabModel)
                        UIManager.SetSprite(sprite, tabModel.HeadPic);
                }
            }

            tranChild = tranItem.Find("LeaderName");
            if (tranChild != null)
            {
                label = tranChild.GetComponent<UILabel>();
                UIManager.SetLabel(label, info.LeaderName);
            }

            tranChild = tranItem.Find("LeaderRealm");
            if (tranChild != null)
            {
                sprite = tranChild.GetComponent<UISprite>();
                UIManager.SetSprite(sprite, UITool.GetJingJieSprite(info.LeaderRealm));
            }

            tranChild = tranItem.Find("LeaderMenPai");
            if (tranChild != null && info.MemPaiList.Count > 0)
            {
                // All MenPai children are hidden first, then the child named after the first
                // member's value is shown.
                SetAllChild(tranChild, false);
                tranChildItem = tranChild.Find(info.MemPaiList[0].ToString());
                if (tranChildItem != null)
                    tranChildItem.gameObject.SetActive(true);
            }

            tranChild = tranItem.Find("LeaderLevel");
            if (tranChild != null)
            {
                // Expects at least one entry in LevelList. The level prefab is created once per
                // row and reused after that.
                int nLevel = info.LevelList[0];
                GameObject goLevel = null;
                if (tranChild.childCount <= 0)
                    goLevel = GameObject.Instantiate(DianFengLevelPrefab, tranChild) as GameObject;
                else
                    goLevel = tranChild.GetChild(0).gameObject;
                CheckAndAddComp<DianFengLevelLogic>(goLevel).SetLevel(nLevel);
            }

            tranChild = tranItem.Find("LeaderVIP");
            if (tranChild != null)
            {
                label = tranChild.GetComponent<UILabel>();
                UIManager.SetLabel(label, info.LeaderVip.ToString());
            }

            tranChild = tranItem.Find("TargetName");
            if (tranChild != null)
            {
                label = tranChild.GetComponent<UILabel>();
                string sTarget = "";
                // A limit of 1 to the player maximum level uses one fixed string; any other range
                // is formatted with its two limits.
                if (info.MinLimit == 1 && info.MaxLimit == MyTeamUILogic.GetPlayerMaxLevel())
                    sTarget = StrDictionary.GetClientDictionaryString("#{1672070}");
                else
                    sTarget = StrDictionary.GetClientDictionaryString("#{1672071}", info.MinLimit, info.MaxLimit);
                UIManager.SetLabel(label, sTarget);
            }

            tranChild = tranItem.Find("TeamMember");
            if (tranChild != null)
            {
                // Member slot j shows member j's MenPai child and hides Empty while j is below the
                // member count. Past that, the order is reversed.
                for (int j = 0; j < tranChild.childCount; j++)
                {
                    tranChildItem = tranChild.GetChild(j);

                    Transform tranChildOfChild = tranChildItem.Find("MenPai");
                    if (tranChildOfChild != null)
                    {
                        if (j >= info.MemPaiList.Count)
                        {
                            tranChildOfChild.gameObject.SetActive(false);
                        }
                        else
                        {
                            tranChildOfChild.gameObject.SetActive(true);
                            SetAllChild(tranChildOfChild, false);
                            Transform tran = tranChildOfChild.Find(info.MemPaiList[j].ToString());
                            if (tran != null)
                                tran.gameObject.SetActive(true);
                        }
                    }

                    tranChildOfChild = tranChildItem.Find("Empty");
                    if (tranChildOfChild != null)
                        tranChildOfChild.gameObject.SetActive(j >= info.MemPaiList.Count);

                    tranChildOfChild = tranChildItem.Find("Level");
                    if (tranChildOfChild != null)
                    {
                        bool bActive = j < info.LevelList.Count;
                        if (bActive)
                        {
                            int nLevel = info.LevelList[j];
                            // Example: level 385 shows "15" with the DianFengLvl sprite, while
                            // level 200 shows "200" with NormalLvl.
                            bool bWuJie = nLevel > 370;
                            label = tranChildOfChild.GetComponent<UILabel>();
                            UIManager.SetLabel(label, (bWuJie ? (nLevel - 370) : nLevel).ToString());

                            Transform tranChildOfChildOfChild = tranChildOfChild.Find("Sprite");
                            if(tranChildOfChildOfChild != null)
                                UIManager.SetSprite(tranChildOfChildOfChild.GetComponent<UISprite>(), bWuJie ? DianFengLvl : NormalLvl);
                        }
                        tranChildOfChild.gameObject.SetActive(bActive);
                    }
                }
            }

            tranChild = tranItem.Find("ApplyBtn");
            if (tranChild != null)
            {
                UIButton button = tranChild.GetComponent<UIButton>();
                if (button != null)
                {
                    // onClick is cleared and the listener is assigned rather than added, so reused
                    // rows never collect more than one handler.
                    button.onClick.Clear();
                    UIEventListener.Get(tranChild.gameObject).onClick = OnApplyBtnClick;
                    button.isEnabled = true;
                }
                SetApplyBtn(tranChild, true);
            }

            ++nCount;
            // At most 15 teams are drawn. The rest of the list is ignored.
            if (nCount >= 15)
                break;
        }

        // Rows left over from a longer earlier list are hidden, not destroyed, so they can be
        // reused later.
        for (int i = nCount; i < TeamInfoList.transform.childCount; ++i)
        {
            TeamInfoList.transform.GetChild(i).gameObject.SetActive(false);
        }

        // Based on the input count, not on how many rows were actually drawn.
        NoTeam.SetActive(lstTeamInfo.Count <= 0);
        TeamInfoList.Reposition();
        TeamInfoScrollView.ResetPosition();
    }

    private void SetAllChild(Transform t, bool bActive)
    {
        for (int i = 0; i < t.childCount; ++i)
            t.GetChild(i).gameObject.SetActive(bActive);
    }

    /// <summary>
    /// Works on the caller's list directly and returns nothing.
    /// </summary>
    private void SortTeamInfo(List<GC_DispatchEventList.GC_SearchFriend_Ret.TeamInfo> list)
    {
        for (int i = 0; i < list.Count; ++i)
        {
            for (int j = i + 1; j < list.Count; ++j)
            {
                // Orders by pairwise swaps: entry j moves ahead of entry i when it has more
                // members or a higher first level. Levels are compared only when both are present.
                if (list[i].MemPaiList.Count < list[j].MemPaiList.Count || (list[i].LevelList.Count > 0 && list[j].LevelList.Count > 0 && list[i].LevelList[0] < list[j].LevelList[0]))
                {
                    GC_DispatchEventList.GC_SearchFriend_Ret.TeamInfo temp = list[i];
                    list[i] = list[j];
                    list[j] = temp;
                }
            }
        }
    }

    private void GetTeamInfoList(int nTargetId, List<GC_DispatchEventList.GC_SearchFriend_Ret.TeamInfo> lstTeamInfo)
    {
        // For a known target the existing list object is refilled. For a new one the received list
        // itself is stored.
        if (TeamInfoDic.ContainsKey(nTargetId))
        {
            TeamInfoDic[nTargetId].Clear();
            TeamInfoDic[nTargetId].AddRange(lstTeamInfo);
        }
        else
            TeamInfoDic.Add(nTargetId, lstTeamInfo);

        if (TeamInfoTimeDic.ContainsKey(nTargetId))
            TeamInfoTimeDic[nTargetId] = Time.time;
        else
            TeamInfoTimeDic.Add(nTargetId, Time.time);
        // Renders whatever target the reply belongs to, without comparing it to CurTargetId.
        UpdateTeamList(lstTeamInfo);
    }

    private void UpdateAutoMatchTeamCount(int nTargetId, int nLeaderCount, int nUserCount)
    {
        // Count replies for any target other than the shown one are ignored.
        if (CurTargetId != nTargetId)
            return;
        string sTips = StrDictionary.GetClientDictionaryString("#{1036}", nLeaderCount, nUserCount);
        UIManager.SetLabel(AutoMatchTeamCount, sTips);
    }

    private void RequestAutoMatchTeamCount(int nTargetId)
    {
        this.TeamManager.RequestPlatformCountInfo(nTargetId);
        // Stamps the request time, so the next poll waits a full GetCountDuration.
        GetCountStarTime = Time.time;
    }

    private void UpdateRequestAutoMatchCount()
    {
        // GetCountStarTime starts at 0, so the first poll happens as soon as Time.time passes 2
        // seconds.
        if (Time.time - GetCountStarTime > GetCountDuration)
            RequestAutoMatchTeamCount(CurTargetId);
    }

    private void UpdateRefreshBtn()
    {
        // The check runs only while the button is locked after a refresh click.
        if(RefreshBtn.isEnabled)
            return;

        if (Time.time - RefreshStartTime > RefreshDuration)
        {
            RefreshBtn.isEnabled = true;
            UIManager.SetLabel(RefreshBtnLabel, StrDictionary.GetClientDictionaryString("#{1672072}"));
        }
        else
        {
            // Example: with 5 seconds and 1.3 elapsed, (int)3.7 + 1 shows 4, so the label never
            // reads 0 while still locked.
            int nTime = (int)(RefreshDuration - (Time.time - RefreshStartTime)) + 1;
            UIManager.SetLabel(RefreshBtnLabel, StrDictionary.GetClientDictionaryString("#{1672073}", nTime.ToString()));
        }
            
    }

    private void UpdateTargetRequestTime(int nTargetId)
    {
        // A cached list is stale once its stamp plus RefreshDuration is earlier than now. Both the
        // stamp and the list are removed.
        if (TeamInfoTimeDic.ContainsKey(nTargetId) && (TeamInfoTimeDic[nTargetId] + RefreshDuration) < Time.time)
        {
            TeamInfoTimeDic.Remove(nTargetId);
            if (TeamInfoDic.ContainsKey(nTargetId))
                TeamInfoDic.Remove(nTargetId);
        }
    }

    /// <summary>
    /// Shows the "Active" child and hides "InActive" for true, and the reverse for false. Missing
    /// children are skipped.
    /// </summary>
    private void SetApplyBtn(Transform nTrans, bool bActive)
    {
        Transform tran = nTrans.Find("Active");
        if (tran != null)
            tran.gameObject.SetActive(bActive);
        tran = nTrans.Find("InActive");
        if (tran != null)
            tran.gameObject.SetActive(!bActive);
    }

    private void SetAutoMatch(int nTargetId, bool aActive)
    {
        foreach (var kv in PlatformItemDic)
        {
            // Each item decides for itself whether nTargetId is its own target or one of its
            // children's.
            kv.Value.SetAutoMatch(nTargetId, aActive);
        }
    }

    private void UpdateAutoMatchBtn()
    {
        // At most one of the two buttons is visible, and both are hidden while CurTargetId is -1.
        AutoMatchBtn.SetActive(this.TeamManager.UserAutoMatchTargetId != CurTargetId && CurTargetId != -1);
        CancleAutoMatchBtn.SetActive(this.TeamManager.UserAutoMatchTargetId == CurTargetId && CurTargetId != -1);
    }

    private void SetListPosition(int nIndex)
    {
        // nUseIndex is the top-level item to open. For a child target it becomes the parent's
        // ClassID.
        int nUseIndex = nIndex;
        Transform tranItem = null;
        bool bChild = false;
        TeamPlatformItemUILogic logic = null;
        //显示主界面
        Transform tran = PlatformInfoList.transform;
        Tab_TeamPlatform tabPlatform = DataInstance<Tab_TeamPlatform>.Instance.GetDataById(nIndex);
        if (null != tabPlatform && tabPlatform.ClassID != 0)
        {
            nUseIndex = tabPlatform.ClassID;
        }
        else
        {
            // bChild is true when the id is itself top-level, which skips the child search below.
            bChild = true;
        }

        // Ids that TeamManager rejects fall back to the -1 item.
        if (!TeamManager.CanAddTargetList(nIndex))
            nUseIndex = -1;
        int nCount = 0;
        // nCount counts table rows up to and including the match, or all rows when none matches.
        for (int i = 0; i < tran.childCount; ++i)
        {
            ++nCount;
            tranItem = tran.GetChild(i);
            if (tranItem.name.Equals(nUseIndex.ToString()))
            {
                logic = ComponetFactory.Inst.GetComponent<TeamPlatformItemUILogic>(tranItem.gameObject, null);
                // For a child target, an item that already shows its children is left open instead
                // of being toggled.
                if (logic == null || (!bChild && logic.IsShowingChild))
                    break;
                logic.OnMainBtnClick();
                break;
            }
        }

        //显示子界面
        int nChildCount = 0;
        if (!bChild && tranItem != null)
        {
            tran = tranItem.Find("ChildList");
            if (tran != null)
            {
                // nChildCount counts child rows up to and including the one named after nIndex.
                for(int i = 0; i < tran.childCount; ++i)
                {
                    ++nChildCount;
                    Transform itemChild = tran.GetChild(i);
                    if (itemChild.name.Equals(nIndex.ToString()))
                    {
                        if (logic == null)
                            break;
                        logic.OnChildBtnClick(itemChild.gameObject);
                        break;
                    }
                }
            }
        }        

        //滚动界面
        int nNeedOffsetY = nChildCount *  ChildOffsetY + (nCount + 1) * OffsetY;
        // Example: nCount 5 and nChildCount 3 give 3 * 58 + 6 * 62 = 546, which is above 450, so
        // the view scrolls by 96.
        if(nNeedOffsetY > ScrollViewHeight)
            UIManager.SetScrollViewOffset(PlatformItemScrollView, nNeedOffsetY - ScrollViewHeight);
    }

    private void OnAutoMatchTimeOutCancle()
    {
        // Updates the buttons, marks the current auto-match target on every item again, and calls
        // the player's OnUserAutoMatch.
        UpdateAutoMatchBtn();
        SetAutoMatch(TeamManager.UserAutoMatchTargetId, true);
        vMainPlayer.OnUserAutoMatch();
    }

    private void AutoFindTean(int nTargetId)
    {
        // OnAutoMatchBtnClick reads CurTargetId, so the selection made by SetListPosition has to
        // come first.
        SetListPosition(nTargetId);
        OnAutoMatchBtnClick();
    }
}
