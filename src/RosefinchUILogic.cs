/*
 * Implements a ranking window for a timed activity, along with its list rows. RosefinchUILogic
 * requests the rank list in Start and handles rank and team updates through CEventManager events
 * registered while enabled. The last entry of each rank list is taken as the player's own record
 * and removed by CheckMySelf. The remaining entries are shown through a recycling wrap content
 * that fills RosefinchItem rows. Clicking a row sends a team request, and team data rebuilds a
 * grid of TeamMemberItem entries. A one-second timer counts down to the activity's configured end
 * time, and ZhuQueBtnLogic opens the window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Games.GlobeDefine;
using Shark;
using Games.LogicObj;
using Games.Item;

public class RosefinchItem : ComponentBase
{
    public UILabel m_RankNum;
    public UISprite m_RankBgIcon;
    public UILabel m_RankName;
    public UILabel m_RankTime;
    public UILabel m_OtherLabel;
    public UIItemCtrl m_GiftItem;
    public GameObject m_GiftBtn;
    public GameObject m_Select;
    public GameObject m_BgIcon1;
    public GameObject m_BgIcon2;
    /// <summary>
    /// The row's rank entry, kept so ItemBtnOnClick can send its Guid as the team id.
    /// </summary>
    private GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit m_Data;
    private int m_ItemId;

    private string[] m_professionIcons = new string[]{ "Create-role_icon_occupation_10_on", "Create-role_icon_occupation_20_on", "Create-role_icon_occupation_30_on", "Create-role_icon_occupation_40_on" };
    private string[] m_NumIcons = new string[] { "paiming_01", "paiming_02", "paiming_03"};

    /// <summary>
    /// nIndex is the zero-based position and nIndex + 1 is the rank, which is also the reward table
    /// row id. Element 17 of RankList gives the gift item id, and -1 hides the gift button. The
    /// item icon changes only if that id exists in Tab_CommonItem.
    /// </summary>
    public void InitItem(GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit vData, int nIndex)
    {
        m_Data = vData;

        Tab_RankBonus rankBonusInfo = DataInstance<Tab_RankBonus>.Instance.GetDataById(nIndex + 1);
        if (rankBonusInfo != null)
        {
            m_ItemId = rankBonusInfo.RankList[17];
            if (m_ItemId == -1)
            {
                m_GiftBtn.gameObject.SetActive(false);
            }
            else
            {
                m_GiftBtn.gameObject.SetActive(true);

                if (DataInstance<Tab_CommonItem>.Instance.GetDataById(m_ItemId) != null)
                {
                    CItem cItem = new CItem();
                    cItem.ItemId = m_ItemId;
                    m_GiftItem.ChangeItem(cItem);
                }
            }
        }

        // Ranks 1 to 3 show a medal sprite from m_NumIcons indexed by nIndex (0 to 2); later ranks
        // show the number label instead.
        if (nIndex + 1 > 3)
        {
            m_RankBgIcon.gameObject.SetActive(false);
            m_RankNum.gameObject.SetActive(true);
        }
        else
        {
            m_RankNum.gameObject.SetActive(false);
            m_RankBgIcon.gameObject.SetActive(true);

            m_RankBgIcon.spriteName = m_NumIcons[nIndex];
        }

        // Even and odd rows alternate between two background objects. SetActive is called only
        // when the state actually changes.
        if (nIndex % 2 == 0)
        {
            if (m_BgIcon1.activeSelf == false)
            {
                m_BgIcon1.SetActive(true);
            }

            if (m_BgIcon2.activeSelf == true)
            {
                m_BgIcon2.SetActive(false);
            }
        }
        else
        {
            if (m_BgIcon1.activeSelf == true)
            {
                m_BgIcon1.SetActive(false);
            }

            if (m_BgIcon2.activeSelf == false)
            {
                m_BgIcon2.SetActive(true);
            }
        }
        m_RankNum.text = (nIndex + 1).ToString();
        m_RankName.text = m_Data.StrParam1 + "的队伍";

        // IntParam2 holds hours times 100 plus minutes, with its sign dropped. For example, 1305
        // gives "13时" and then, through the zero-pad branch, "05分".
        int time = Math.Abs(m_Data.IntParam2);
        int min = time % 100;
        m_RankTime.text = (int)time / 100 + "时";
        if (min >= 10)
        {
            m_RankTime.text = m_RankTime.text + min + "分";
        }
        else
        {
            m_RankTime.text = m_RankTime.text + "0" + min + "分";
        }
        m_OtherLabel.text = m_Data.IntParam1.ToString();
    }

    public void GiftBtnOnClick(GameObject go)
    {
        CItem cItem = new CItem();
        cItem.ItemId = m_ItemId;
        cItem.ItemGuid = -1;

        // Converts the button's world position into the first UIRoot's local space. It then shifts
        // the point left by half the sprite's width and up by half its height before opening the
        // item tip there.
        Vector3 tipsPos = UIRoot.list[0].transform.InverseTransformPoint(go.transform.position);
        tipsPos.x -= go.GetComponent<UISprite>().width / 2;
        tipsPos.y += go.GetComponent<UISprite>().height / 2;
        PopTip.Instance.ToPopItemTips(cItem, null, tipsPos, false, false, true, -1, -1, false, -1);
    }

    public void ItemBtnOnClick()
    {
        // Sends a team-info request for this row, using the entry's Guid narrowed to int by
        // Convert.ToInt32 as the team id.
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_ZhuQueTeamInfo cg_ZhuQueTeamInfo = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ZhuQueTeamInfo();
        cg_ZhuQueTeamInfo.TeamId = Convert.ToInt32(m_Data.Guid);
        NetworkSystem.Instance.SendMessage(cg_ZhuQueTeamInfo);
    }
}

public class RosefinchUILogic : ComponentBase
{
    public UIScrollView m_RankScrollView;
    public UICustomWrapContent m_RankWarpContent;
    public GameObject m_RosefinchItemObj;
    public UILabel m_MyRankNum;
    public UILabel m_MyRankName;
    public UILabel m_MyRankTime;
    public UILabel m_OtherLabel;
    private UIWrapContentHelper m_RankWrapContentHelp;

    public UIScrollView m_TeamScrollView;
    public UIGrid m_TeamGrid;
    public GameObject m_TeamMemberObj;

    public GameObject m_Warn;
    public UILabel m_GuYun;
    public UILabel m_TimeLimit;
    /// <summary>
    /// Seconds left until the activity end time, set once by GetRemainTime and decremented on each
    /// timer tick.
    /// </summary>
    private long m_FixedTime;

    // 排行榜中的数据;
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit> m_RankList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit>();

    /// <summary>
    /// The countdown starts at once: the remaining time is computed, then a 1-second timer named
    /// "CountDown" is created, and CountDown later removes the timer by that name. The wrap
    /// helper's render callback is hooked here, before any list arrives.
    /// </summary>
    public override void Awake()
    {
        GetRemainTime();
        CreateAndAddTimer(0f, 1f, -1, false, "CountDown", CountDown, null);
        m_RankWrapContentHelp = UIWrapContentHelper.Create(m_RankWarpContent);
        m_RankWrapContentHelp.OnRenderEvent = OnRenderWrapContentRank;
    }

    void Start()
    {
        // Requests the rank list using the rank type from client config row 0. List updates are
        // handled by UpdateZhuQueRankList, which OnEnable registers for UpdateZhuQueRankInfo.
        GameManager.gameManager.RankManager.GetRankList(DataInstance<Tab_ClientConfig>.Instance.GetDataById(0).Param, 0);
    }

    void OnEnable()
    {
        // Handlers exist only while the window is enabled. OnDisable must unregister with the same
        // generic argument types so that the registrations match.
        CEventManager.Instance.RegisterEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit>>(EEventType.UpdateZhuQueRankInfo, UpdateZhuQueRankList);
        CEventManager.Instance.RegisterEvent<long,List<GC_DispatchEventList.GC_SearchFriend_Ret.TeamMemberInfo>>(EEventType.UpdateZhuQueTeamInfo, UpdateZhuQueTeamInfo);
    }

    void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit>>(EEventType.UpdateZhuQueRankInfo, UpdateZhuQueRankList);
        CEventManager.Instance.UnRegisterEvent<long,List<GC_DispatchEventList.GC_SearchFriend_Ret.TeamMemberInfo>>(EEventType.UpdateZhuQueTeamInfo, UpdateZhuQueTeamInfo);
    }

    void OnRenderWrapContentRank(GameObject vObj, int nIndex)
    {
        // Called by the wrap helper for each visible slot. nIndex indexes m_RankList directly, so
        // it must stay below the count last passed to Refresh. CheckAndAddComp adds a
        // RosefinchItem to the slot if it has none.
        if (m_RankList != null && m_RankList.Count != 0)
        {
            CheckAndAddComp<RosefinchItem>(vObj, true).InitItem(m_RankList[nIndex], nIndex);
        }
    }

    public void UpdateZhuQueRankList(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit> vList)
    {
        // The scroll resets before the list is replaced. The list is stored by reference and
        // CheckMySelf removes its last entry, so m_RankList shrinks too before being compared with
        // ShowNum from rank table row 17. For example, with 11 entries and ShowNum 50, 10 remain
        // and Refresh(10) runs. A null or empty list refreshes to zero rows.
        m_RankWrapContentHelp.ResetScroll();
        m_RankList = vList;

        Tab_RankBase rankInfo = DataInstance<Tab_RankBase>.Instance.GetDataById(17);
        if (vList == null || vList.Count == 0)
        {
            m_RankWrapContentHelp.Refresh(0);
        }
        else
        {
            CheckMySelf(vList);

            if (m_RankList.Count < rankInfo.ShowNum)
            {
                m_RankWrapContentHelp.Refresh(vList.Count);
            }
            else
            {
                m_RankWrapContentHelp.Refresh(rankInfo.ShowNum);
            }
        }
    }

    public void CheckMySelf(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit> vList)
    {
        // Pops the last entry as the player's own record, which changes the caller's list; vList
        // must not be empty. Guid -1 means no record, and all four labels get placeholder strings.
        GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit myItem = vList[vList.Count - 1];
        vList.RemoveAt(vList.Count - 1);

        if (myItem.Guid == -1)
        {
            m_MyRankNum.text = StrDictionary.GetClientDictionaryString("#{1669015}"); 
            m_MyRankName.text = StrDictionary.GetClientDictionaryString("#{1663047}");
            m_MyRankTime.text = StrDictionary.GetClientDictionaryString("#{1663047}");
            m_OtherLabel.text = StrDictionary.GetClientDictionaryString("#{1663047}");
            return;
        }

        // The last matching position wins. A rank of 0 means the player is not listed, and then
        // only the rank label changes while the other labels keep their earlier text.
        int rank = 0;
        for (int i = 0; i < vList.Count; i++)
        {
            if (vList[i].Guid == myItem.Guid)
            {
                rank = i + 1;
            }
        }

        if (rank == 0)
        {
            m_MyRankNum.text = StrDictionary.GetClientDictionaryString("#{1669015}");
            return;
        }

        // Only a positive IntParam1 counts as a result; otherwise placeholders show even though a
        // rank was found. The time uses the same hours-and-minutes decoding as RosefinchItem, but
        // with dictionary unit strings.
        if (myItem.IntParam1 > 0)
        {
            m_MyRankNum.text = rank.ToString();
            m_MyRankName.text = myItem.StrParam1 + "的队伍";

            int time = Math.Abs(myItem.IntParam2);
            int min = time % 100;
            m_MyRankTime.text = (int)time / 100 + StrDictionary.GetClientDictionaryString("#{1662056}");
            if (min >= 10)
            {
                m_MyRankTime.text = m_MyRankTime.text + min + StrDictionary.GetClientDictionaryString("#{1662057}");
            }
            else
            {
                m_MyRankTime.text = m_MyRankTime.text + "0" + min + StrDictionary.GetClientDictionaryString("#{1662057}");
            }
            m_OtherLabel.text = myItem.IntParam1.ToString();
            return;
        }
        else
        {
            m_MyRankNum.text = StrDictionary.GetClientDictionaryString("#{1669015}");
            m_MyRankName.text = StrDictionary.GetClientDictionaryString("#{1663047}");
            m_MyRankTime.text = StrDictionary.GetClientDictionaryString("#{1663047}");
            m_OtherLabel.text = StrDictionary.GetClientDictionaryString("#{1663047}");
        }
    }

    public void UpdateZhuQueTeamInfo(long lLeaderGuid, List<GC_DispatchEventList.GC_SearchFriend_Ret.TeamMemberInfo> vDataList)
    {
        // Rebuilds the team grid from scratch each time, instantiating members from
        // m_TeamMemberObj and marking the leader by guid. A null or empty list shows the warning
        // object instead. repositionNow makes the grid lay out its children again, and
        // ResetPosition returns the scroll view to its start.
        NGUITools.DestroyChildren(m_TeamGrid.transform);
        if (vDataList != null && vDataList.Count > 0)
        {
            for (int i = 0; i < vDataList.Count; i++)
            {
                GameObject itemObj = NGUITools.AddChild(m_TeamGrid.gameObject, m_TeamMemberObj, true);
                CheckAndAddComp<TeamMemberItem>(itemObj, true).InitItem(vDataList[i], lLeaderGuid);
            }

            m_Warn.SetActive(false);
        }
        else
        {
            m_Warn.SetActive(true);
        }

        m_TeamGrid.repositionNow = true;
        m_TeamScrollView.ResetPosition();
    }

    private void GetRemainTime()
    {
        // Server time is treated as milliseconds since DateTime's minimum value in UTC. The first
        // EndTimeList entry of activity row 10, taken modulo 10000, is an hhmm end time on the
        // current day. For example, 2130 means 21:30. The result is the seconds from now until
        // then; it is negative once that time has passed, so the first tick stops the timer.
        long curTime = ServerTimeHelper.CurServerTime;
        DateTime firstTime = new DateTime(1, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        DateTime curDate = firstTime.AddMilliseconds(curTime);

        int intHour = DataInstance<Tab_ActivityBase>.Instance.GetDataById(10).EndTimeList[0] % 10000;
        DateTime fixedDate = new DateTime(curDate.Year, curDate.Month, curDate.Day, intHour / 100, intHour % 100, 0);

        m_FixedTime = (fixedDate.Ticks - curDate.Ticks) / TimeSpan.TicksPerSecond;
    }

    private void CountDown(object o)
    {
        // Decrements first, then formats the remaining time. Hours and minutes appear only when
        // they are nonzero, while seconds always appear. For example, 3725 becomes 3724 after the
        // decrement, which shows 1 hour, 2 minutes and 4 seconds. At zero or below, the label
        // shows "0秒" and the timer is removed.
        m_FixedTime--;
        if (m_FixedTime <= 0)
        {
            m_TimeLimit.text = "0秒";
            RemoveTimer("CountDown");
            return;
        }

        string str = "";
        if (m_FixedTime / 60 / 60 > 0)
        {
            str = str + (m_FixedTime / 60 / 60) + StrDictionary.GetClientDictionaryString("#{1662056}");
        }
        if ((m_FixedTime / 60) % 60 > 0)
        {
            str = str + (m_FixedTime / 60 % 60) + StrDictionary.GetClientDictionaryString("#{1662057}");
        }
        str = str + (m_FixedTime % 60) + StrDictionary.GetClientDictionaryString("#{1662058}");

        m_TimeLimit.text = str;
    }

    public void CloseUIBtnOnClick()
    {
        UIManager.CloseUI(EUIID.UI_Rosefinch, true, false);
    }

    public void GoBtnOnClick()
    {
        // Client config row 2 gives the activity row id. A path is built to that activity's NPC
        // position, with OnSelectNPC passed as the callback and the NPC data id as its argument.
        // The window closes right after the path is started.
        int npcDataID = DataInstance<Tab_ClientConfig>.Instance.GetDataById(2).Param;
        Tab_ActivityBase zhuQueInfo = DataInstance<Tab_ActivityBase>.Instance.GetDataById(npcDataID);
        
        AutoSearchPoint point = new AutoSearchPoint(zhuQueInfo.TargetNpcSceneID, zhuQueInfo.TargetNpcPosX, zhuQueInfo.TargetNpcPosZ, -1);
        point.ChangeSenceType = 2;
        GameManager.gameManager.AutoSearch.BuildPath(point, true, true, 2.0f, OnSelectNPC, new object[] { zhuQueInfo.TargetNpcDataID });
        UIManager.CloseUI(EUIID.UI_Rosefinch, true, false);
    }

    private void OnSelectNPC(object[] vParams)
    {
        // vParams[0] must be a boxed int, as built in GoBtnOnClick. The NPC is selected only if it
        // is found in the scene.
        int NpcDataID = (int)vParams[0];
        Obj_Character obj = ObjManager.Instance.FindObjCharacterInSceneByRoleBaseId(NpcDataID, true);
        if (obj != null)
        {
            ObjManager.Instance.MainPlayer.OnSelectTarget(obj, true);
        }
    }

    public void HelpBtnOnClick()
    {
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{3345}"), StrDictionary.GetClientDictionaryString("#{3344}"), NGUIText.Alignment.Left);
    }

}

public class TeamMemberItem : ComponentBase
{
    public UISprite m_MenPaiIcon;

    public UILabel m_MemberName;
    public UILabel m_MemberLevel;
    public GameObject m_Leader;
    public GameObject m_Select;

    private string[] m_professionIcons = new string[] { "Create-role_icon_occupation_10_on", "Create-role_icon_occupation_20_on", "Create-role_icon_occupation_30_on", "Create-role_icon_occupation_40_on" };

    public void InitItem(GC_DispatchEventList.GC_SearchFriend_Ret.TeamMemberInfo vData, long lLeaderGuid)
    {
        // The profession value maps to an icon by MenPai / 10 - 1, so values 10 to 49 select one
        // of the four icons; for example, 30 gives index 2.
        m_MenPaiIcon.spriteName = m_professionIcons[vData.MenPai / 10 - 1];
        m_MemberName.text = vData.UserName;
        m_MemberLevel.text = vData.Level.ToString() + StrDictionary.GetClientDictionaryString("#{1669144}");
        // The leader marker is shown only for the member whose guid equals the leader guid passed
        // in.
        if (vData.UserGuid == lLeaderGuid)
        {
            m_Leader.SetActive(true);
        }
        else
        {
            m_Leader.SetActive(false);
        }
    }
}
public class ZhuQueBtnLogic : ComponentBase
{
    public GameObject m_BtnObj;
    private Tab_ActivityBase m_ZhuQue;

    public override void Awake()
    {
        // Loads the activity row named by client config row 2 and subscribes HandleOnEnable to
        // OnActivityNpcShow; Dispose removes that subscription.
        m_ZhuQue = DataInstance<Tab_ActivityBase>.Instance.GetDataById(DataInstance<Tab_ClientConfig>.Instance.GetDataById(2).Param);
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnActivityNpcShow, HandleOnEnable);
    }

    public override void Update()
    {
        FixedUpdate();
    }

    private void FixedUpdate()
    {
        // Runs every frame through Update. If the button object has been deactivated, it is
        // reactivated and its parent is moved back to its local origin.
        if (!m_BtnObj.activeSelf)
        {
            m_BtnObj.SetActive(true);
            m_BtnObj.transform.parent.localPosition = Vector3.zero;
        }
    }

    private void HandleOnEnable(string str)
    {
        // The activity row is reloaded only when IsEqualObjName accepts the event's name; Awake
        // makes the first call with this root object's name.
        if (!IsEqualObjName(str))
        {
            return;
        }
        m_ZhuQue = DataInstance<Tab_ActivityBase>.Instance.GetDataById(DataInstance<Tab_ClientConfig>.Instance.GetDataById(2).Param);
    }

    public void BtnOnClick()
    {
        UIManager.ShowUI(EUIID.UI_Rosefinch);
    }

    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnActivityNpcShow, HandleOnEnable);
    }
}
