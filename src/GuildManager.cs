/*
 * Client-side store for guild data. SetGuildsData keeps a container for all guilds;
 * SetGuildMemberData keeps one for the player's own guild and copies its id, name and the main
 * player's position into PlayerDataPool. Most other setters and getters forward to one of these
 * two containers, so the matching Set call has to run first. SetGuildRedPoints works out the
 * red-dot flags in PlayerDataPool.GuildAlert from CurGuild and combines them into GuildAlertType.
 * The request methods build CG messages and send them through NetworkSystem, and the battle
 * helpers read GuildBattleData for camps and flags.
 */
using Shark;
using System.Collections.Generic;
using Games.LogicObj;

public class GuildManager
{
    public const int MAX_NEEDACCEPT_COUNT = 10;         //最大需要解散人数
    public const int Max_GUILDTEAMMEMBER_COUNT = 10;    //门派战队无上限
    /// <summary>
    /// Container for all guilds, replaced whole by SetGuildsData. It backs GuildDict, GetGuilds,
    /// SearchGuild, GetGuild and GetChiefGuid, none of which check it for null.
    /// </summary>
    private GuildContainer m_GuildContainerForGuild;     //帮派
    /// <summary>
    /// Container for the player's own guild, replaced whole by SetGuildMemberData. CurGuild,
    /// GetPositionInGuild and GetGuildProposer handle it being null; the other forwarders use it
    /// directly.
    /// </summary>
    public GuildContainer m_GuildContainerForMem;          //帮派成员

    public Dictionary<long, GuildMemberUnit> GuildDict
    {
        get
        {
            return m_GuildContainerForGuild.GuildDict;
        }
    }

    public Dictionary<long, GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember> GuildMemberDict
    {
        get
        {
            return m_GuildContainerForMem.GuildMemberDict;
        }
    }

    public GuildContainer GuildContainerForMem
    {
        get { return m_GuildContainerForMem; }
    }
    private Dictionary<long, List<ChatInfo>> m_ChatInfoDict = new Dictionary<long, List<ChatInfo>>();

    private bool mFromGuildtoFriendUI = false;

    //当前玩家的数据部分
    public GuildMemberUnit CurGuild
    {
        get
        {
            // Null until member data has arrived.
            if (m_GuildContainerForMem != null)
                return m_GuildContainerForMem.CurGuild;
            else
                return null;
        }
    }

    private GuildBattleData m_GuildBattle = new GuildBattleData();
    private GuildDefenceData m_GuildDefenceBattle = new GuildDefenceData();
    public GuildBattleData GuildBattle
    {
        get { return m_GuildBattle; }
    }

    public GuildDefenceData GuildDefenceBattle
    {
        get { return m_GuildDefenceBattle; }
    }

    public void SetGuildsData(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildData> guildData)
    {
        // Each call builds a new container from the list and drops the previous one.
        m_GuildContainerForGuild = new GuildContainer(guildData);
    }
    public List<GuildMemberUnit> GetGuilds()
    {
        return m_GuildContainerForGuild.GetGuildsList();
    }
    public bool FromGuildtoFriendUI
    {
        get
        {
            return mFromGuildtoFriendUI;
        }
        set
        {
            mFromGuildtoFriendUI = value;
        }

    }
    /// <summary>
    /// Ids not in GuildDict are skipped, and the result follows input order. For example, ids [5,
    /// 9, 5] with only guild 5 known give two entries for guild 5.
    /// </summary>
    public List<GuildMemberUnit> SearchGuild(List<long> guildIds)
    {
        List<GuildMemberUnit> guildNodes = new List<GuildMemberUnit>();
        for (int i = 0; i < guildIds.Count; i++)
        {
            if (m_GuildContainerForGuild.GuildDict.ContainsKey(guildIds[i]))
                guildNodes.Add(m_GuildContainerForGuild.GuildDict[guildIds[i]]);
        }
        return guildNodes;
    }

    public void SetGuildMemberData(GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildData guildMemberData)
    {
        // The container is replaced before the position lookup below, because GetPositionInGuild
        // reads it.
        m_GuildContainerForMem = new GuildContainer(guildMemberData);
        if (GameManager.gameManager.PlayerDataPool != null)
        {
            GameManager.gameManager.PlayerDataPool.GuildId = guildMemberData.Guid;
            GameManager.gameManager.PlayerDataPool.GuildName = guildMemberData.Name;
            if (ObjManager.GetInstance().MainPlayer != null)
            {
                // The position is refreshed only when the main player object exists; otherwise the
                // old value stays.
                GameManager.gameManager.PlayerDataPool.GuildPosition = GameManager.gameManager.GuildManager.GetPositionInGuild(ObjManager.GetInstance().MainPlayer.GUID);
            }
            GameManager.gameManager.PlayerDataPool.HonorData.UpdateGuildTile();
        }
    }

    /// <summary>
    /// The three alert flags are set before GuildAlertType, which ORs them. This needs CurGuild to
    /// be non-null.
    /// </summary>
    public void SetGuildRedPoints()
    {
        SetGuildMemberAlert();
        SetGuildGroupAlert();
        SetGuildWelfareAlert();
        SetGuildAlertsType();
    }

    private void SetGuildMemberAlert()
    {
        // Red dot for members when the proposer list is non-empty.
        GameManager.gameManager.PlayerDataPool.GuildAlert.MemberAlert = CurGuild.GuildProposersList.Count > 0;
    }

    private void SetGuildGroupAlert()
    {
        // GroupAlert is true when any group has proposers and false otherwise.
        for (int i = 0; i < CurGuild.GuildGroupDataList.Count; i++)
        {
            if (CurGuild.GuildGroupDataList[i].GroupProposers.Count > 0)
            {
                GameManager.gameManager.PlayerDataPool.GuildAlert.GroupAlert = true;
                return;
            }
        }
        GameManager.gameManager.PlayerDataPool.GuildAlert.GroupAlert = false;
    }

    private void SetGuildWelfareAlert()
    {
        // The welfare flag is written only when the main player is found among the members, and
        // otherwise keeps its old value. For example, CharDividend 0 gives false and 12 gives
        // true.
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember> GuildMemberDataList = CurGuild.GuildMemberDataList;
        for (int i = 0; i < GuildMemberDataList.Count; i++)
        {
            if (GuildMemberDataList[i].CharGuid == Singleton<ObjManager>.Instance.MainPlayer.GUID)
            {
                GameManager.gameManager.PlayerDataPool.GuildAlert.WelfareAlert = GuildMemberDataList[i].CharDividend > 0 ? true : false;
            }
        }
    }
    private void SetGuildAlertsType()
    {
        // Any one of the three flags turns the combined guild alert on.
        GameManager.gameManager.PlayerDataPool.GuildAlertType = GameManager.gameManager.PlayerDataPool.GuildAlert.MemberAlert ||
            GameManager.gameManager.PlayerDataPool.GuildAlert.GroupAlert || GameManager.gameManager.PlayerDataPool.GuildAlert.WelfareAlert;
    }

    public bool AddMemberToGuild(long guildId, GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember guildMember)
    {
        //guilddict变更
        if (guildId == -1)
            return false;
        // Only the -1 guild id is rejected here; the container decides the rest.
        return m_GuildContainerForMem.AddGuildMember(guildId, guildMember);
    }
    public bool DeleteMemberFromGuild(long guildId, long deletePlayerId)
    {
        //guilddict变更
        if (guildId == -1 || deletePlayerId == -1)
            return false;
        // guildId is only checked for -1 and is not passed on; deletion goes by player id alone.
        return m_GuildContainerForMem.DelGuildMember(deletePlayerId);
    }
    public bool ChangeMemberPosition(int position, long upPlayerId, long downPlayerId)
    {
        // An upPlayerId of 0 is rejected, while downPlayerId is passed on unchecked.
        if (upPlayerId == 0)
            return false;
        return m_GuildContainerForMem.ChangeGuildMemPosition(position, upPlayerId, downPlayerId);
    }

    public int GetPositionInGuild(long playerId)
    {
        // -1 means no member data has been received.
        if (m_GuildContainerForMem != null)
            return m_GuildContainerForMem.GetGuildMemberPosition(playerId);
        return -1;
    }
    public void SetGuildPositionAndGroupId(long playerId, int groupId, int guildPosition)
    {
        m_GuildContainerForMem.SetGuildMemberPositionAndGroup(playerId, groupId, guildPosition);
    }




    /// <summary>
    /// 根据帮派id,获取某帮派信息
    /// </summary>
    /// <param name="GuildId"></param>
    /// <returns></returns>
    public GuildMemberUnit GetGuild(long GuildId)
    {
        // Looks up the all-guilds dictionary and returns null for an unknown id.
        if (GuildDict.ContainsKey(GuildId))
        {
            return GuildDict[GuildId];
        }
        return null;
    }
    /// <summary>
    /// 获取帮派成员列表
    /// </summary>
    /// <returns></returns>
    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember> GetGuildMemList()
    {
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember> GuildMemList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember>();
        // Copies the dictionary values into a new list, so callers can change the list without
        // touching the dictionary.
        foreach (GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember guildMember in GuildMemberDict.Values)
        {
            GuildMemList.Add(guildMember);
        }
        return GuildMemList;
    }
    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember> GetOnlineGuildMem()
    {
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember> guildMemList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember>();
        foreach (GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember guildMember in GuildMemberDict.Values)
        {
            // GetOnlineGuildMem and GetUnOnlineGuildMem split the members by IsOnline, so together
            // they hold each member exactly once.
            if (guildMember.IsOnline)
                guildMemList.Add(guildMember);
        }
        return guildMemList;
    }
    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember> GetUnOnlineGuildMem()
    {
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember> guildMemList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember>();
        foreach (GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember guildMember in GuildMemberDict.Values)
        {
            if (!guildMember.IsOnline)
                guildMemList.Add(guildMember);
        }
        return guildMemList;
    }


    /// <summary>
    /// 通过ID查询出某门派成员的数据
    /// </summary>
    /// <param name="playeId"></param>
    /// <returns></returns>
    public GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember GetGuildMemberData(long playeId)
    {
        // For an unknown id this returns a freshly built empty member, not null, so a null check
        // cannot tell that the member is missing.
        GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember GuildMemberData = new GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember();
        if (GuildMemberDict.ContainsKey(playeId))
        {
            GuildMemberData = GuildMemberDict[playeId];
        }
        return GuildMemberData;
    }
    public void SetGuildProposers(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildProposer> proposerList)
    {
        m_GuildContainerForMem.SetGuildProposers(proposerList);
    }
    public void SetGuildProposersClear()
    {
        m_GuildContainerForMem.SetGuildProposerClear();
    }
    public void SetGuildAutoAccept(bool result)
    {
        m_GuildContainerForMem.SetAutoAccept(result);
    }

    /// <summary>
    /// 请求加入列表
    /// </summary>
    /// <returns></returns>
    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildProposer> GetGuildProposer()
    {
        // Null before member data arrives, unlike the other forwarders, which assume the container
        // exists.
        if (m_GuildContainerForMem != null)
            return m_GuildContainerForMem.GetGuildProposers();
        return null;
    }


    public void SetGuildAnnouncement(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildAnnouncement> announcementList)
    {
        m_GuildContainerForMem.SetGuildAnnouncement(announcementList);
    }



    /// <summary>
    /// 设置帮派信息概要
    /// </summary>
    /// <param name="desc"></param>
    public void SetGuildDesc(string desc)
    {
        m_GuildContainerForMem.SetGuildDesc(desc);
    }
    public void SetGuildWX(string WX)
    {
        m_GuildContainerForMem.SetGuildWX(WX);
    }

    /// <summary>
    /// 设置帮派阵法
    /// </summary>
    /// <param name="level"></param>
    public void SetGuildFormationLevel(int level)
    {
        m_GuildContainerForMem.SetGuildFormationLevel(level);
    }
    public void SetGuildFormationExp(int exp)
    {
        m_GuildContainerForMem.SetGuildFormationExp(exp);
    }
    public void SetGuildFormationResearchTime(long time)
    {
        m_GuildContainerForMem.SetGuildFormationResearchTime(time);
    }
    public void SetGuildCapital(int capital)
    {
        m_GuildContainerForMem.SetGuildCapital(capital);
    }

    /// <summary>
    /// 获取所有帮派消息
    /// </summary>
    /// <returns></returns>
    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildAnnouncement> GetGuildAnnouncement()
    {
        return m_GuildContainerForMem.GetGuildAnnouncement();
    }

    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember> GetNamesByPosition(int position)
    {
        return m_GuildContainerForMem.GetNamesByPosition(position);
    }

    public string GetNamesByPlayerId(long memberId)
    {
        return m_GuildContainerForMem.GetNameByPlayerId(memberId);
    }

    /// <summary>
    /// 获取个人行为累计增加的红心数
    /// </summary>
    /// <returns></returns>
    public int GetPersonalGuildSharedRedNum()
    {
        return m_GuildContainerForMem.GetGuildSharedRedNum();
    }
    public void SetPersonalGuildSharedRedNum(int num)
    {
        m_GuildContainerForMem.SetGuildSharedRedNum(num);
    }


    public long GetChiefGuid(long mGuildId)
    {
        return m_GuildContainerForGuild.GetChiefGuidByPosition(mGuildId);
    }

    public bool GetOnlineStateByGuid(long memberId)
    {
        return m_GuildContainerForMem.GetOnlineStateByGuid(memberId);
    }
    public int GetGroupOnlineMemberCount(int GroupId)
    {
        return m_GuildContainerForMem.GetGuildGroupOnlineMemberCount(GroupId);
    }
    /// <summary>
    /// 排序帮派成员，
    /// </summary>
    /// <param name="type"></param>
    public void SortGuildMemberByType(GuildSortCompare.GuildSortType type)
    {
        m_GuildContainerForMem.SortGuildMemberByType(type);
    }



    /// <summary>
    /// 进入游戏，请求所有帮派数据
    /// </summary>
    public void GetAllGuildDataMsg(bool mSucc, object[] mPram)
    {
        // The parameters are ignored; this overload matches a callback signature with a success
        // flag and an argument array, such as the one ShowUI takes in GuideManager.
        GC_DispatchEventList.CG_GetAllGuildData CGGetAllGuildData = new GC_DispatchEventList.CG_GetAllGuildData();
        CGGetAllGuildData.blank = null;
        NetworkSystem.Instance.SendMessage(CGGetAllGuildData);
    }

    /// <summary>
    /// Sends the same all-guild-data request without callback arguments.
    /// </summary>
    public void GetAllGuildDataMsg()
    {
        GC_DispatchEventList.CG_GetAllGuildData CGGetAllGuildData = new GC_DispatchEventList.CG_GetAllGuildData();
        CGGetAllGuildData.blank = null;
        NetworkSystem.Instance.SendMessage(CGGetAllGuildData);
    }
    
    /// <summary>
    /// 请求帮派食堂状态消息
    /// </summary>
    public void GetGuildBlessInfoMsg()
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestGuildBlessInfo CGGetGuildBlessInfoMSg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestGuildBlessInfo();
        NetworkSystem.Instance.SendMessage(CGGetGuildBlessInfoMSg);
    }

    /// <summary>
    /// 请求进入某个帮派的消息
    /// </summary>
    /// <param name="guildId"></param>
    public void GetCurGuildDataMsg(long guildId)
    {
        GC_DispatchEventList.CG_GetAllGuildMembersData CGGetGuildDataMsg = new GC_DispatchEventList.CG_GetAllGuildMembersData();
        CGGetGuildDataMsg.GuildId = guildId;
        NetworkSystem.Instance.SendMessage(CGGetGuildDataMsg);
    }

    /// <summary>
    /// 发送同意申请加入帮派的消息
    /// </summary>
    /// <param name="GuildId"></param>
    /// <param name="playerid"></param>
    /// <param name="agreeJoin"></param>
    public void SendAgreeJoinGuildMsg(long GuildId, long playerid, bool agreeJoin)
    {
        GC_DispatchEventList.CG_AgreeInviteGuild CGAgreeJoinGuildMsg = new GC_DispatchEventList.CG_AgreeInviteGuild();
        CGAgreeJoinGuildMsg.GuildId = GuildId;
        CGAgreeJoinGuildMsg.PlayerId = playerid;
        CGAgreeJoinGuildMsg.AgreeJoin = agreeJoin;
        NetworkSystem.Instance.SendMessage(CGAgreeJoinGuildMsg);
    }

    /// <summary>
    /// 获得指定帮派在门派战中所属阵营
    /// </summary>
    /// <param name="lGuildGuid"></param>
    /// <returns></returns>
    public EGuildBattleCamp GetGuildBattleCamp(long lGuildGuid)
    {
        // Outside a guild battle, every guild is in the normal-scene camp.
        if (!m_GuildBattle.InGuildBattle)
            return EGuildBattleCamp.EGUILDBATTLECAMP_NORMALSCENE;
        // Matching is by guild guid. For example, with RedGuildGuid 100 and BlueGuildGuid 200,
        // guid 100 gives RED, 200 gives BLUE and 300 gives the normal-scene camp.
        if (m_GuildBattle.RedGuildGuid == lGuildGuid)
            return EGuildBattleCamp.EGUILDBATTLECAMP_RED;
        else if (m_GuildBattle.BlueGuildGuid == lGuildGuid)
            return EGuildBattleCamp.EGUILDBATTLECAMP_BLUE;
        return EGuildBattleCamp.EGUILDBATTLECAMP_NORMALSCENE;
    }
    /// <summary>
    /// 设置旗帜的状态
    /// </summary>
    /// <param name="index"></param>
    public void SetFlagState(int index, int state)
    {
        // Indexes outside FlagCamp are ignored instead of throwing.
        if (index < 0 || index >= m_GuildBattle.FlagCamp.Count)
            return;
        m_GuildBattle.FlagCamp[index] = state;
    } 
      
    public static string GetMenPaiName(int nChangeJobId)
    {
        string szMenPaiName = null;

        // Returns null when the change-job table has no row for the id.
        Shark.Tab_ChangeJobBase data = Shark.DataInstance<Shark.Tab_ChangeJobBase>.Instance.GetDataById(nChangeJobId);
        if (data != null)
            szMenPaiName = data.MenPaiName;
        return szMenPaiName;
    }  
}
