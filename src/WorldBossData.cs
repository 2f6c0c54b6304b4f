/*
 * Holds the client's world-boss state and runs the checks and requests for travelling to boss
 * scenes. Server results arrive through Init, AddNewDieBoss, RefreshWanMoDaoBoss and the damage
 * initialisers, and are kept in dictionaries keyed by boss id. Queries such as IsBossDie,
 * GetMainPlayerIndex and GetTuTengState read those dictionaries against the current server time.
 * RequestGotoWorldBoss, GoToWanMoDao and RequestDelScenePoint run a chain of checks on level,
 * team, VIP, daily counts, items and money. Each chain either shows a tip, opens a confirmation
 * box whose callback continues the chain, or sends a network message.
 */
using System.Collections.Generic;
using Shark;
using Games.LogicObj;
using ixlavo.hotfix;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

public class WorldBossData
{
    /// <summary>
    /// Carries a travel request through message-box callbacks. IntParam first holds the boss id
    /// times ten plus a fee flag in the last digit, and GotoBossScene rewrites it to the bare boss
    /// id.
    /// </summary>
    public class PositionData
    {
        /// <summary>
        /// While encoded, boss 25 without a fee is 250 and boss 25 with a fee prompt is 251.
        /// </summary>
        public int IntParam { get; set; }
        /// <summary>
        /// When this is null, ExitSceneGotoBoss sends a plain go-to-boss request. Otherwise it
        /// sends a go-to-position request with these coordinates.
        /// </summary>
        public AutoSearchPoint Point { get; set; }
    }

    /// <summary>
    /// Returns the live dictionary, so any change a caller makes through it changes this object's
    /// state.
    /// </summary>
    public Dictionary<int, GC_SearchFriend_Ret.SMDBossData> DicWorldBossData
    {
        get
        {
            return m_DicWorldBossData;
        }
    }

    public List<int> WorldAttentionedList
    {
        get
        {
            return m_WorldAttentionedList;
        }
    }

    /// <summary>
    /// Nothing in this class adds to or reads from this queue; only the getter exposes it.
    /// </summary>
    public Queue<int> ShowAttentionList
    {
        get
        {
            return m_ShowAttentionList;
        }
    }

    /// <summary>
    /// -1 means no boss is selected; CleanUp restores that value.
    /// </summary>
    public int GoToBossId
    {
        get
        {
            return m_nGoToBossId;
        }
        set
        {
            m_nGoToBossId = value;
        }
    }

    public int SceneInstId
    {
        get
        {
            return m_nSceneInstId;
        }
        set
        {
            m_nSceneInstId = value;
        }
    }

    public float PosX
    {
        get
        {
            return m_fPosX;
        }
        set
        {
            m_fPosX = value;
        }
    }

    public float PosZ
    {
        get
        {
            return m_fPosZ;
        }
        set
        {
            m_fPosZ = value;
        }
    }
    /// <summary>
    /// Stays -1 until SetTuTengTime is called, which makes GetTuTengLeftTime return 0 before any
    /// data arrives.
    /// </summary>
    public long TuTengRefreshTime
    {
        get
        {
            return m_lTuTengRefreshTime;
        }
    }

    public long TuTengLifeTime
    {
        get
        {
            return m_lTuTengLifeTime;
        }
    }
    /// <summary>
    /// CleanUp swaps in a new list, so a reference taken from this getter before a CleanUp no
    /// longer tracks the stored times.
    /// </summary>
    public List<long> ShenShiTuTengTimeList
    {
        get
        {
            return m_lShenShiTuTengTimeList;
        }
    }
    /// <summary>
    /// Despite the name, this holds RoleBaseId values added and removed by SetShenShiBossTime, not
    /// times.
    /// </summary>
    public List<int> ShenShiBossTimeList
    {
        get
        {
            return m_lShenShiBossTimeList;
        }
    }
    private Dictionary<int, GC_SearchFriend_Ret.SMDBossData> m_DicWorldBossData = new Dictionary<int, GC_SearchFriend_Ret.SMDBossData>();
    private List<int> m_WorldAttentionedList = new List<int>();
    private Queue<int> m_ShowAttentionList = new Queue<int>();
    private int m_nGoToBossId = -1;
    
    /// <summary>
    /// Per boss id, the ranking list shown to the player. InitDamageList and
    /// InitCreateNpcDamageList store the caller's list object itself here, not a copy.
    /// </summary>
    private Dictionary<int, List<GC_SearchFriend_Ret.WorldBossDamageUnit>> m_DicDamage = new Dictionary<int, List<GC_SearchFriend_Ret.WorldBossDamageUnit>>();
    /// <summary>
    /// Per boss id, the main player's own damage, kept apart from the ranking list.
    /// </summary>
    private Dictionary<int, long> m_DicMainPlayerDamage = new Dictionary<int, long>();
    private long m_lTuTengRefreshTime = -1;
    private long m_lTuTengLifeTime = -1;
    private List<long> m_lShenShiTuTengTimeList = new List<long>();
    private List<int> m_lShenShiBossTimeList = new List<int>();
    /// <summary>
    /// Only set through SetTuTengActive. It chooses between state 1 and state 2 in GetTuTengState
    /// and GetShenShiTuTengStage.
    /// </summary>
    private bool m_IsTuTengActive = false;
    private int m_nSceneInstId;
    private float m_fPosX;
    private float m_fPosZ;
    public WorldBossData()
    {
        CleanUp();
    }

    /// <summary>
    /// Resets boss, attention, TuTeng and damage state. The attention queue and the ShenShi boss
    /// list are left as they are.
    /// </summary>
    void CleanUp()
    {
        m_DicWorldBossData.Clear();
        m_WorldAttentionedList.Clear();
        m_nGoToBossId = -1;
        m_lTuTengRefreshTime = -1;
        m_lTuTengLifeTime = -1;
        // A new list is assigned here instead of calling Clear. Earlier references to the old list
        // keep their contents.
        m_lShenShiTuTengTimeList = new List<long>();
        m_IsTuTengActive = false;
        CleanUpDamageData();
    }

    public void CleanUpDamageData()
    {
        m_DicDamage.Clear();
        m_DicMainPlayerDamage.Clear();
    }

    /// <summary>
    /// Replaces the whole boss table. Dictionary.Add throws ArgumentException if two entries share
    /// a BossId, and the entries added before that one stay in place.
    /// </summary>
    public void Init(List<GC_SearchFriend_Ret.SMDBossData> list)
    {
        m_DicWorldBossData.Clear();
        for (int i = 0; i < list.Count; ++i)
        {
            m_DicWorldBossData.Add(list[i].BossId, list[i]);
        }
    }

    public void SetTuTengTime(long lRefreshTime, long lLifeTime)
    {
        m_lTuTengRefreshTime = lRefreshTime;
        m_lTuTengLifeTime = lLifeTime;
    }
    public void SetTuTengActive(bool lActive)
    {
        m_IsTuTengActive = lActive;
    }
    /// <summary>
    /// Copies the values element by element. Later changes to the caller's list do not reach the
    /// stored list.
    /// </summary>
    public void SetShenShiTuTengTime(List<long> TimeList)
    {
        m_lShenShiTuTengTimeList.Clear();
        for (int i = 0; i < TimeList.Count; i++)
        {
            m_lShenShiTuTengTimeList.Add(TimeList[i]);
        }
    }
    /// <summary>
    /// Type 1 removes the id and type 2 adds it only if it is absent, so the list never holds
    /// duplicates. Any other Type leaves the list unchanged.
    /// </summary>
    public void SetShenShiBossTime(int Type,int RoleBaseId)
    {
        if (Type == 1)
        {
            m_lShenShiBossTimeList.Remove(RoleBaseId);
        }
        if (Type == 2)
        {
            bool Flg = false;
            for (int i = 0; i < m_lShenShiBossTimeList.Count; i++)
            {
                if (m_lShenShiBossTimeList[i] == RoleBaseId)
                {
                    Flg = true;
                    break;
                }
            }
            if (!Flg)
            {
               m_lShenShiBossTimeList.Add(RoleBaseId);
            }
        }
    }
    /// <summary>
    /// An index outside the current list bounds is ignored silently.
    /// </summary>
    public void SetShenShiTuTengTimeById(int Index,long Time)
    {
        if (Index >= 0 && Index < m_lShenShiTuTengTimeList.Count)
        {
            m_lShenShiTuTengTimeList[Index] = Time;
        }
    }
    /// <summary>
    /// Updates the existing entry in place when there is one, so its AttentionInfo survives. Only
    /// an unknown boss gets a fresh entry with an empty attention record.
    /// </summary>
    public void AddNewDieBoss(GC_SearchFriend_Ret.SMDBossData vData)
    {
        GC_SearchFriend_Ret.SMDBossData BossData = null;
        if (!m_DicWorldBossData.TryGetValue(vData.BossId, out BossData))
        {
            BossData = new GC_SearchFriend_Ret.SMDBossData();
            BossData.AttentionInfo = new GC_SearchFriend_Ret.SMDBossAttention();
            BossData.AttentionInfo.BossId = vData.BossId;
            m_DicWorldBossData.Add(vData.BossId, BossData);
        }
        BossData.BossId = vData.BossId;
        BossData.RespawnTime = vData.RespawnTime;
        BossData.Data = vData.Data;
        // KillInfo is emptied and refilled rather than replaced, so a list obtained earlier
        // through GetBossKillInfo now shows the new kills.
        BossData.KillInfo.Clear();
        BossData.KillInfo.AddRange(vData.KillInfo);
        // A boss that has just died is taken out of the attention list, so AddAttentionList can
        // add it again later.
        if (m_WorldAttentionedList.Contains(vData.BossId))
        {
            m_WorldAttentionedList.Remove(vData.BossId);
        }
    }

    /// <summary>
    /// Sets RespawnTime to -1 for every stored boss whose table row lies in the given scene.
    /// IsBossDie treats -1 as already respawned because it compares against the current server
    /// time.
    /// </summary>
    public void RefreshWorldBoss(int nSceneId)
    {
        Dictionary<int, GC_SearchFriend_Ret.SMDBossData>.Enumerator it = m_DicWorldBossData.GetEnumerator();
        while (it.MoveNext())
        {
            // Bosses with no Tab_WorldBoss row are skipped.
            Tab_WorldBoss rdBossInfo = DataInstance<Tab_WorldBoss>.Instance.GetDataById(it.Current.Key);
            if (rdBossInfo != null && rdBossInfo.SceneID == nSceneId)
            {
                it.Current.Value.RespawnTime = -1;
            }
        }
        it.Dispose();
    }
    /// <summary>
    /// Unlike AddNewDieBoss, this replaces whole entries with the incoming objects, so attention
    /// and kill data come entirely from the server list.
    /// </summary>
    public void RefreshWanMoDaoBoss(List<GC_SearchFriend_Ret.SMDBossData> vList)
    {
        GC_SearchFriend_Ret.SMDBossData BossData = null;
        for (int i=0;i< vList.Count;i++)
        {
            BossData = vList[i];
            if (m_DicWorldBossData.ContainsKey(BossData.BossId))
            {
                m_DicWorldBossData[BossData.BossId]=BossData;
            }
            else
            {
                m_DicWorldBossData.Add(BossData.BossId, BossData);
            }
        }
    }
    /// <summary>
    /// The last element of the list is taken to be the main player's own entry. Its Damage is
    /// stored separately and it is removed from the ranking. For example, four units give a
    /// three-entry ranking, and the fourth unit's Damage becomes the main player damage.
    /// </summary>
    public void InitDamageList(int nWorldBossId, List<GC_SearchFriend_Ret.WorldBossDamageUnit> list)
    {
        long lDamage = 0;
        // On an empty list nothing is removed and the main player damage is recorded as 0.
        if (list.Count > 0)
        {
            lDamage = list[list.Count - 1].Damage;
            // This removes the element from the caller's list, because the same list object is
            // then stored.
            list.RemoveAt(list.Count - 1);
        }
        if (m_DicDamage.ContainsKey(nWorldBossId))
        {
            m_DicDamage[nWorldBossId] = list;
        }
        else
        {
            m_DicDamage.Add(nWorldBossId, list);
        }
        m_DicMainPlayerDamage[nWorldBossId] = lDamage;
    }

    /// <summary>
    /// Sorts by Damage, highest first, and records the main player's damage before cutting the
    /// list. The player's damage is therefore kept even when they fall outside the top five.
    /// </summary>
    public void InitCreateNpcDamageList(int nWorldBossId, List<GC_SearchFriend_Ret.WorldBossDamageUnit> list)
    {
        // The comparison returns -1 or 1 and never 0, so units with equal Damage have no defined
        // relative order.
        list.Sort(new System.Comparison<GC_SearchFriend_Ret.WorldBossDamageUnit>(delegate(GC_SearchFriend_Ret.WorldBossDamageUnit vUnit1, GC_SearchFriend_Ret.WorldBossDamageUnit vUnit2) { return vUnit1.Damage > vUnit2.Damage ? -1 : 1; }));
        long lDamage = 0;
        for (int i = 0; i < list.Count; ++i)
        {
            // Matches on the main player's ServerID. If no unit matches, the recorded damage stays
            // 0.
            if (list[i].ObjId == Singleton<ObjManager>.Instance.MainPlayer.ServerID)
            {
                lDamage = list[i].Damage;
                break;
            }
        }
        // Keeps at most five entries. With seven units, indices 5 and 6 are removed after sorting,
        // and GetMainPlayerIndex then returns -1 for a player ranked sixth.
        if (list.Count > 5)
        {
            list.RemoveRange(5, list.Count - 5);
        }
        if (m_DicDamage.ContainsKey(nWorldBossId))
        {
            m_DicDamage[nWorldBossId] = list;
        }
        else
        {
            m_DicDamage.Add(nWorldBossId, list);
        }
        m_DicMainPlayerDamage[nWorldBossId] = lDamage;
    }

    /// <summary>
    /// The AttentionUser list acts as a flag. It is cleared, and when bAdd is set one empty
    /// placeholder user is added, which IsAttentioned reads as a count above zero. Unknown bosses
    /// are ignored.
    /// </summary>
    public void AttentionWorldBoss(int nBossId, bool bAdd)
    {
        GC_SearchFriend_Ret.SMDBossData vData = null;
        if (!m_DicWorldBossData.TryGetValue(nBossId, out vData))
        {
            return;
        }
        vData.AttentionInfo.AttentionUser.Clear();
        if (bAdd)
        {
            vData.AttentionInfo.AttentionUser.Add(new GC_SearchFriend_Ret.SMDBossAttentionUser());
        }
    }

    /// <summary>
    /// Returns -1 for a boss id that has no stored entry.
    /// </summary>
    public long GetBossRespawnTime(int nBossId)
    {
        GC_SearchFriend_Ret.SMDBossData vData = null;
        if (!m_DicWorldBossData.TryGetValue(nBossId, out vData))
        {
            return -1;
        }
        return vData.RespawnTime;
    }

    /// <summary>
    /// A boss counts as dead while its RespawnTime is at or after the current server time. An
    /// unknown boss, or one whose respawn time has passed, counts as alive.
    /// </summary>
    public bool IsBossDie(int nBossId)
    {
        GC_SearchFriend_Ret.SMDBossData vData = null;
        if (!m_DicWorldBossData.TryGetValue(nBossId, out vData))
        {
            return false;
        }
        if (vData.RespawnTime < ServerTimeHelper.CurServerTime)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns the stored list itself, or null for an unknown boss.
    /// </summary>
    public List<GC_SearchFriend_Ret.SMDBossKillInfo> GetBossKillInfo(int nBossId)
    {
        GC_SearchFriend_Ret.SMDBossData vData = null;
        if (!m_DicWorldBossData.TryGetValue(nBossId, out vData))
        {
            return null;
        }
        return vData.KillInfo;
    }

    public void AddAttentionList(int nBossId)
    {
        if (!m_WorldAttentionedList.Contains(nBossId))
        {
            m_WorldAttentionedList.Add(nBossId);
        }
    }

    public bool IsAttentioned(int nBossId)
    {
        GC_SearchFriend_Ret.SMDBossData vData = null;
        if (!m_DicWorldBossData.TryGetValue(nBossId, out vData))
        {
            return false;
        }
        return vData.AttentionInfo.AttentionUser.Count > 0;
    }

    /// <summary>
    /// Returns 0 for an unknown boss, which cannot be told apart from a stored Data value of 0.
    /// </summary>
    public int GetWorldBossData(int nBossId)
    {
        GC_SearchFriend_Ret.SMDBossData vData = null;
        if (!m_DicWorldBossData.TryGetValue(nBossId, out vData))
        {
            return 0;
        }
        return vData.Data;
    }

    /// <summary>
    /// Maps a tire id to a daily-count mission entry and its cap. The result is today's count, or
    /// -1 with nMax -1 when the id is not one of 1 to 7.
    /// </summary>
    public int GetWorldBossTireCount(int nTireId, out int nMax)
    {
        nMax = -1;
        EMissionDataId eMissionDataId = EMissionDataId.EMDID_End;
        switch (nTireId)
        {
            // For example, tire id 4 picks the Boss4 daily counter with a cap of 2, and the method
            // returns GetCount of that counter.
            case 1:
                eMissionDataId = EMissionDataId.EMDID_Boss1Daily_Count;
                nMax = 3;
                break;
            case 2:
                eMissionDataId = EMissionDataId.EMDID_Boss2Daily_Count;
                nMax = 3;
                break;
            case 3:
                eMissionDataId = EMissionDataId.EMDID_Boss3Daily_Count;
                nMax = 3;
                break;
            case 4:
                eMissionDataId = EMissionDataId.EMDID_Boss4Daily_Count;
                nMax = 2;
                break;
            // For tire id 5 the cap comes from the VIP limit row 15, indexed by the player's VIP
            // level. If the row is missing or the level is outside its VIPList, nMax stays -1 and
            // the method returns -1.
            case 5:
                eMissionDataId = EMissionDataId.EMDID_TrapDaily_Count;
                Tab_VIPLimit tabVip_trap = DataInstance<Tab_VIPLimit>.Instance.GetDataById(15);
                if (tabVip_trap != null)
                {
                    int nLevel = GameManager.gameManager.PlayerDataPool.VipLvl;
                    if (nLevel >= 0 && nLevel <tabVip_trap.VIPList.Count)
                    {
                        nMax = tabVip_trap.VIPList[nLevel];
                    }
                }
                break;
            case 6:
                eMissionDataId = EMissionDataId.EMDID_CaoZongYin_DailyNum;
                nMax = 10;
                break;
            case 7:
                eMissionDataId = EMissionDataId.EMDID_PiaoMingShengDian_DailyNum;
                nMax = 3;
                break;
        }
        if (nMax < 0 || eMissionDataId == EMissionDataId.EMDID_End)
        {
            return -1;
        }
        return GetCount(eMissionDataId);
    }

    /// <summary>
    /// The mission value packs a refresh stamp and a count as stamp times 100 plus count, so counts
    /// run from 0 to 99. For example, 1234507 gives stamp 12345 and count 7. The count is only
    /// returned when CheckRefreshTime gives back the same stamp for a daily refresh; otherwise it
    /// is treated as reset and 0 is returned.
    /// </summary>
    public int GetCount(EMissionDataId id)
    {
        int nValue = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(id);
        int nRefreshTime = nValue / 100;
        int nCurRefreshTime = TimeCheckHelp.CheckRefreshTime(nRefreshTime, ERefreshType.ERT_Day);

        if (nRefreshTime == nCurRefreshTime)
        {
            return nValue % 100;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// This and the next three methods read a VIP limit row and index its VIPList by the player's
    /// VIP level. They return 0 when the row is missing or the level is outside the list. They
    /// differ only in the row id.
    /// </summary>
    public int GetMoXiangYaMaxCount()
    {
        int nMax = 0;
        Tab_VIPLimit vipTab = DataInstance<Tab_VIPLimit>.Instance.GetDataById(8);
        if (vipTab != null)
        {
            int nLevel = GameManager.gameManager.PlayerDataPool.VipLvl;
            if (nLevel >= 0 && nLevel < vipTab.VIPList.Count)
            {
                nMax = vipTab.VIPList[nLevel];
            }
        }
        return nMax;
    }

    public int GetPiaoMiaoShengDianCount()
    {
        int nMax = 0;
        Tab_VIPLimit vipTab = DataInstance<Tab_VIPLimit>.Instance.GetDataById(14);
        if (vipTab != null)
        {
            int nLevel = GameManager.gameManager.PlayerDataPool.VipLvl;
            if (nLevel >= 0 && nLevel < vipTab.VIPList.Count)
            {
                nMax = vipTab.VIPList[nLevel];
            }
        }
        return nMax;
    }

    public int GetShenShiKuangMaiMaxCount()
    {
        int nMax = 0;
        Tab_VIPLimit vipTab = DataInstance<Tab_VIPLimit>.Instance.GetDataById(18);
        if (vipTab != null)
        {
            int nLevel = GameManager.gameManager.PlayerDataPool.VipLvl;
            if (nLevel >= 0 && nLevel < vipTab.VIPList.Count)
            {
                nMax = vipTab.VIPList[nLevel];
            }
        }
        return nMax;
    }

    public int GetYiLuoZhanJingMaxCount()
    {
        int nMax = 0;
        Tab_VIPLimit vipTab = DataInstance<Tab_VIPLimit>.Instance.GetDataById(16);
        if (vipTab != null)
        {
            int nLevel = GameManager.gameManager.PlayerDataPool.VipLvl;
            if (nLevel >= 0 && nLevel < vipTab.VIPList.Count)
            {
                nMax = vipTab.VIPList[nLevel];
            }
        }
        return nMax;
    }

    /// <summary>
    /// Returns the stored ranking list, or null when no damage data exists for this boss.
    /// </summary>
    public List<GC_SearchFriend_Ret.WorldBossDamageUnit> GetDamageList(int nId)
    {
        if (m_DicDamage.ContainsKey(nId))
        {
            return m_DicDamage[nId];
        }
        return null;
    }

    public long GetMainPlayerDamage(int nId)
    {
        if (m_DicMainPlayerDamage.ContainsKey(nId))
        {
            return m_DicMainPlayerDamage[nId];
        }
        return 0;
    }

    /// <summary>
    /// nIndex starts at -1 and is incremented before each comparison, so the first unit is index 0.
    /// The search uses the trimmed ranking, without the entry removed by InitDamageList.
    /// </summary>
    public int GetMainPlayerIndex(int nId)
    {
        int nIndex = -1;
        int nObjId = Singleton<ObjManager>.Instance.MainPlayer.ServerID;
        if (m_DicDamage.ContainsKey(nId))
        {
            foreach (GC_SearchFriend_Ret.WorldBossDamageUnit vUnit in m_DicDamage[nId])
            {
                ++nIndex;
                if (vUnit.ObjId == nObjId)
                {
                    return nIndex;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Returns -1 for an unknown boss, a null list or an index outside the list bounds.
    /// </summary>
    public int GetDamageIndexObjId(int nId, int nIndex)
    {
        if (!m_DicDamage.ContainsKey(nId))
        {
            return -1;
        }
        List<GC_SearchFriend_Ret.WorldBossDamageUnit> vList = m_DicDamage[nId];
        if (vList == null)
        {
            return -1;
        }
        if (nIndex < 0 || nIndex >= vList.Count)
        {
            return -1;
        }
        return vList[nIndex].ObjId;
    }

    /// <summary>
    /// Scans boss rows whose Class divided by 100 is 3 and whose CostItemID is not negative. It
    /// returns true as soon as the backpack holds at least CostNum of the cost item.
    /// </summary>
    public bool CanShowRedPoint()
    {
        bool bCan = false;
        Dictionary<int, Tab_WorldBoss>.Enumerator it = DataInstance<Tab_WorldBoss>.Instance.GetData().GetEnumerator();
        while(it.MoveNext())
        {
            if (it.Current.Value.Class / 100 == 3)
            {
                if (it.Current.Value.CostItemID >= 0)
                {
                    // A row whose daily count has reached its cap ends the whole scan, not just
                    // that row. bCan is still false at that point. An unknown Tired id gives -1
                    // for both the count and the cap, which also counts as reached.
                    if (it.Current.Value.Tired > 0)
                    {
                        int nMax = 0;
                        if (GetWorldBossTireCount(it.Current.Value.Tired, out nMax) >= nMax)
                        {
                            break;
                        }
                    }
                    if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(it.Current.Value.CostItemID) >= it.Current.Value.CostNum)
                    {
                        bCan = true;
                        break;
                    }
                }
            }
        }
        it.Dispose();
        return bCan;
    }
    /// <summary>
    /// Returns 0 once the server time reaches the TuTeng lifetime, which includes the initial -1.
    /// Before that it returns 1 when inactive and 2 when active.
    /// </summary>
    public int GetTuTengState()
    {
        long CurTime = ServerTimeHelper.CurServerTime;
        if (CurTime >= m_lTuTengLifeTime)
        {
            return 0;
        }
        if (!m_IsTuTengActive)
        {
            return 1;
        }
        return 2;
    }
    /// <summary>
    /// Scenes 610, 611 and 612 read the six-entry time list at Index, Index+1 and Index+2
    /// respectively. For example, Index 1 in scene 611 reads element 2. The result is 0 in other
    /// scenes, when the list does not hold exactly six entries, or when that time has passed.
    /// Otherwise it is 1 or 2, depending on the active flag.
    /// </summary>
    public int GetShenShiTuTengStage(int Index)
    {
        long CurTime = ServerTimeHelper.CurServerTime;
        if (GameManager.gameManager.PlayerDataPool.CurSceneClassId == 610 && ShenShiTuTengTimeList.Count == 6 && ShenShiTuTengTimeList[Index] > CurTime)
        {
            if (!m_IsTuTengActive)
            {
                return 1;
            }
            return 2;
        }
        if (GameManager.gameManager.PlayerDataPool.CurSceneClassId == 611 && ShenShiTuTengTimeList.Count == 6 && ShenShiTuTengTimeList[Index + 1] > CurTime)
        {
            if (!m_IsTuTengActive)
            {
                return 1;
            }
            return 2;
        }
        if (GameManager.gameManager.PlayerDataPool.CurSceneClassId == 612 && ShenShiTuTengTimeList.Count == 6 && ShenShiTuTengTimeList[Index + 2] > CurTime)
        {
            if (!m_IsTuTengActive)
            {
                return 1;
            }
            return 2;
        }
        return 0;
    }
    /// <summary>
    /// With a lifetime of 100 and a refresh time of 300, time 50 returns 50 (until the end of the
    /// lifetime), time 150 returns 150 (until the refresh), and time 350 returns 0.
    /// </summary>
    public long GetTuTengLeftTime()
    {
        long CurTime = ServerTimeHelper.CurServerTime;
        if (CurTime > m_lTuTengRefreshTime)
        {
            return 0;
        }
        if (CurTime > m_lTuTengLifeTime)
        {
            return m_lTuTengRefreshTime - CurTime;
        }
        return m_lTuTengLifeTime - CurTime;
    }
    // 前往世界BOSS场景
    public void RequestGotoWorldBoss(int nId, AutoSearchPoint vPoint = null)
    {
        Tab_WorldBoss vTab = DataInstance<Tab_WorldBoss>.Instance.GetDataById(nId);
        if (vTab == null)
        {
            return;
        }
        // The boss id is encoded with a zero fee digit. The paid VIP branch below switches the
        // digit to 1 so that GotoBossScene skips its exit confirmation.
        PositionData vData = new PositionData();
        vData.IntParam = nId * 10;
        vData.Point = vPoint;

        //当前在排行榜副本中
        if (GameManager.gameManager.PlayerDataPool.CurSceneClassId == 101)
        {
            MessageTipManager.ShowTips(14207);
            return;
        }

        //如果已经在目标场景中
        if (GameManager.gameManager.PlayerDataPool.CurSceneClassId == vTab.SceneID && GameManager.gameManager.PlayerDataPool.CurSceneInstId == 0)
        {
            Obj_MainPlayer player = Singleton<ObjManager>.Instance.MainPlayer;
            if (null != player)
                player.RequestGotoBoss(nId);

            UIManager.CloseUI(UIInfo.WorldBossInfo);
            UIManager.CloseUI(UIInfo.TipGotoWorldBossUI);
            return;
        }

        Tab_SceneClass vSceneTab = DataInstance<Tab_SceneClass>.Instance.GetDataById(vTab.SceneID);
        if (vSceneTab != null)
        {
            if (vSceneTab.LevelLimit > GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level)
            {
                MessageTipManager.ShowTips(11002, Utils.GetLvlString(vSceneTab.LevelLimit, true));
                return;
            }
        }
        // The boss category is the hundreds part of Class. For example, Class 305 is type 3, the
        // group that gets the team and boss-level checks.
        int nType = vTab.Class / 100;
        // 判断是否有组队
        if (nType == 3)
        {
            Obj_MainPlayer player = Singleton<ObjManager>.Instance.MainPlayer;
            // Being in a team blocks type 3 bosses. The confirmation box passes the boss id to the
            // team manager's quit-team-and-go callback instead of continuing here.
            if (null != player && player.IsInTeam())
            {
                string sTips = StrDictionary.GetClientDictionaryString("#{1062}");
                MessageBoxLogic.CloseBox();
                MessageBoxLogic.OpenOKCancelBox(sTips, null, GameManager.gameManager.TeamManager.RequestQuitTeamGoToPersonBoss, null, nId);
                return;
            }

            if (vTab.LevelLimit > GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level)
            {
                MessageTipManager.ShowTips(11170);
                return;
            }
        }
        int nVipLevel = GameManager.gameManager.PlayerDataPool.VipLvl;
        // Below the boss's VIP limit, type 2 with VIP under 4 and type 6 with VIP under 2 open the
        // recharge tip. Other types except 3 are offered paid entry at MoneyCost. Type 3 continues
        // to the count check without paying.
        if (nVipLevel < vTab.VIPLimit)
        {
            //跨服boss
            if (nType == 2 && nVipLevel < 4)
            {
                GameManager.gameManager.SoundManager.PlaySoundEffect(22003);              
                UIManager.ShowUI(UIInfo.TipRecharge, TipRecharge.OnOpenUI, StrDictionary.GetClientDictionaryString("#{11174}"), 4);
                return;
            }
            else if (nType == 6 && nVipLevel < 2)
            {
                GameManager.gameManager.SoundManager.PlaySoundEffect(22003);            
                UIManager.ShowUI(UIInfo.TipRecharge, TipRecharge.OnOpenUI, StrDictionary.GetClientDictionaryString("#{11183}"), 2);
                return;
            }
            else if (nType != 3)
            {
                GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
                // The fee digit becomes 1. The same PositionData object is handed to the
                // confirmation box, and GotoBossScene decodes it when the player confirms.
                vData.IntParam = nId * 10 + 1;
                string sTips = StrDictionary.GetClientDictionaryString("#{11163}", vTab.MoneyCost); ;
                MessageBoxLogic.CloseBox();
                MessageBoxLogic.OpenOKCancelBox(sTips, null, GotoBossScene, null, vData);
                return;
            }
        }
        //判断是否副本已打完
        if (nType == 3
            || nType == 4
            || nType == 7
            || nType == 9
            || nType == 11
            )
        {
            int nMaxCount = 0;
            // The tire-based count is the default. Types 4, 7, 9 and 11 overwrite both values with
            // their own boss-count counter and their VIP-based cap.
            int nCurCount = GetWorldBossTireCount(vTab.Tired, out nMaxCount);
            if (nType == 4)
            {
                nCurCount = GetCount(EMissionDataId.EMDID_WanMoDao_BossNum);
                nMaxCount = GetMoXiangYaMaxCount();
            }
            else if (nType == 7)
            {
                nCurCount = GetCount(EMissionDataId.EMDID_ShengDian_BossNum);
                nMaxCount = GetPiaoMiaoShengDianCount();
            }
            else if (nType == 9)
            {
                nCurCount = GetCount(EMissionDataId.EMDID_YiLuo_BossNum);
                nMaxCount = GetYiLuoZhanJingMaxCount();
            }
            else if (nType == 11)
            {
                nCurCount = GetCount(EMissionDataId.EMDID_KuangMai_BossNum);
                nMaxCount = GetShenShiKuangMaiMaxCount();
            }
            // Reaching the cap ends the request with a tip, so GotoBossScene is never reached.
            if (nCurCount >= nMaxCount)
            {
                MessageTipManager.ShowTips(46005);
                return;
            }
            
        }
        GotoBossScene(vData);
    }
    /// <summary>
    /// Travels to a WanMoDao boss. It blocks entry from a scene of type 2 unless the player is
    /// already in the boss's scene outside an instance, and asks for confirmation when the current
    /// scene has exit text and IsNeedNotick agrees.
    /// </summary>
    public void GoToWanMoDao(int nBossId)
    {
        int nId = nBossId;
        Tab_WorldBoss vTab = DataInstance<Tab_WorldBoss>.Instance.GetDataById(nId);
        if (vTab == null)
        {
            return;
        }
        int nSceneId = GameManager.gameManager.PlayerDataPool.CurSceneClassId;
        //非跳转场景之外的入口，需要判断是否是准备场景进入
        if (vTab.SceneID != nSceneId || GameManager.gameManager.PlayerDataPool.CurSceneInstId > 0)
        {
            Tab_SceneClass tabScene = DataInstance<Tab_SceneClass>.Instance.GetDataById(nSceneId);
            // tabScene is used without a null check, so the current scene id needs a
            // Tab_SceneClass row here.
            if (tabScene.Type == 2//当前在副本中
                )
            {
                MessageTipManager.ShowTips(10204);
                return;
            }
        }
        int nVipLevel = GameManager.gameManager.PlayerDataPool.VipLvl;
        Tab_SceneClass vTabScene = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.CurSceneClassId);
        if (vTabScene!=null  && (vTabScene.ExitTextID > 0)&& IsNeedNotick(vTabScene.SceneID, nVipLevel))
        {
            MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{" + vTabScene.ExitTextID + "}"), null, ExitSceneGotoWanMoDap, null, nId, null, NGUIText.Alignment.Left, -1, -1,
                StrDictionary.GetClientDictionaryString("#{1672020}"), StrDictionary.GetClientDictionaryString("#{1672002}"));
        }
        else
        {
            ExitSceneGotoWanMoDap(nId);
        }
    }

    /// <summary>
    /// Takes object because it serves as a message-box callback. The argument must be a boxed int,
    /// or the cast throws InvalidCastException.
    /// </summary>
    public static void ExitSceneGotoWanMoDap(object nId)
    {
        int nBossId = (int)nId;
        GC_SearchFriend_Ret.CG_GoToWanMoDao vSend = new GC_SearchFriend_Ret.CG_GoToWanMoDao();
        vSend.BossId = nBossId;
        // The request Type is 0 for boss id 899 and 1 for every other id.
        if (nBossId == 899)
        {
            vSend.Type = 0;
        }
        else
        {
            vSend.Type = 1;
        }
        NetworkSystem.Instance.SendMessage(vSend);

        UIManager.CloseUI(UIInfo.WanMoDaoInfo);
        UIManager.CloseUI(UIInfo.TipGotoWorldBossUI);
    }

    /// <summary>
    /// Continues a go-to-boss request from a PositionData. It decodes the fee digit and rewrites
    /// IntParam to the bare boss id before any later step reads it. Item-cost bosses go to the tip
    /// window; the others pass the money check and may get an exit confirmation before
    /// ExitSceneGotoBoss.
    /// </summary>
    static void GotoBossScene(object param)
    {
        PositionData vCurData = param as PositionData;
        if (vCurData == null)
        {
            return;
        }
        // For example, 251 decodes to boss 25 with bNoFee false, and 250 decodes to boss 25 with
        // bNoFee true.
        int nId = vCurData.IntParam / 10;
        bool bNoFee = (vCurData.IntParam % 10) <= 0;
        vCurData.IntParam = nId;
        Tab_WorldBoss vTab = DataInstance<Tab_WorldBoss>.Instance.GetDataById(nId);
        if (vTab == null)
        {
            return;
        }
        int nSceneId = GameManager.gameManager.PlayerDataPool.CurSceneClassId;
        //非跳转场景之外的入口，需要判断是否是准备场景进入
        if (vTab.SceneID != nSceneId || GameManager.gameManager.PlayerDataPool.CurSceneInstId > 0)
        {
            Tab_SceneClass tabScene = DataInstance<Tab_SceneClass>.Instance.GetDataById(nSceneId);
            if (tabScene.Type == 2//当前在副本中
                )
            {
                MessageTipManager.ShowTips(10204);
                return;
            }
        }
        // Bosses that cost an item stop here. The tip window receives vCurData with IntParam
        // already holding the bare id.
        if (vTab.CostItemID > 0)
        {
            UIManager.ShowUI(UIInfo.TipGotoWorldBossUI, TipGotoWorldBossUILogic.OnShowUI, vCurData);
            return;
        }
        int nVipLevel = GameManager.gameManager.PlayerDataPool.VipLvl;
        if (nVipLevel < vTab.VIPLimit)
        {
            PlayerData.MONEY vMoney = GameManager.gameManager.PlayerDataPool.Money;
            // The player's balance is the sum of money types 21 and 1, compared against the boss's
            // MoneyCost.
            long nMoney = vMoney.GetMoneyByType(21) + vMoney.GetMoneyByType(1);
            if (nMoney < vTab.MoneyCost)
            {
                UIManager.ShowUI(UIInfo.TipRecharge, null);
                return;
            }
        }
        Tab_SceneClass vTabScene = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.CurSceneClassId);
        // The exit confirmation appears only for a free entry. A paid entry has already been
        // confirmed through the fee box in RequestGotoWorldBoss.
        if ((vTabScene!=null && (vTabScene.ExitTextID > 0)) && bNoFee && IsNeedNotick(vTabScene.SceneID, nVipLevel))
        {
            string sTips = StrDictionary.GetClientDictionaryString("#{" + vTabScene.ExitTextID + "}");
            MessageBoxLogic.CloseBox();
            MessageBoxLogic.OpenOKCancelBox(sTips, null, ExitSceneGotoBoss, null, vCurData, null, NGUIText.Alignment.Left, -1, -1,
                StrDictionary.GetClientDictionaryString("#{1672020}"), StrDictionary.GetClientDictionaryString("#{1672002}"));
        }
        else
        {
            ExitSceneGotoBoss(vCurData);
            return;
        }
    }

    /// <summary>
    /// Expects IntParam to hold the bare boss id, so it must run after GotoBossScene has decoded
    /// it.
    /// </summary>
    public static void ExitSceneGotoBoss(object param)
    {
        PositionData vCurData = param as PositionData;
        if (vCurData == null)
        {
            return;
        }
        if (vCurData.Point == null)
        {
            GC_SearchFriend_Ret.CG_RequestGoToWorldBoss vRequest = new GC_SearchFriend_Ret.CG_RequestGoToWorldBoss();
            vRequest.BossId = vCurData.IntParam;
            NetworkSystem.Instance.SendMessage(vRequest);
        }
        else
        {
            GC_SearchFriend_Ret.CG_GoToPosition vRequest = new GC_SearchFriend_Ret.CG_GoToPosition();
            vRequest.BossId = vCurData.IntParam;
            vRequest.PosX = vCurData.Point.PosX;
            vRequest.PosZ = vCurData.Point.PosZ;
            NetworkSystem.Instance.SendMessage(vRequest);
        }
        UIManager.CloseUI(UIInfo.WorldBossInfo);
        UIManager.CloseUI(UIInfo.TipGotoWorldBossUI);
    }

    /// <summary>
    /// Looks at the first boss row the enumeration yields for this scene. It returns true when that
    /// row costs an item or needs more VIP than nVip. Otherwise it returns false without checking
    /// other rows of the same scene.
    /// </summary>
    public static bool IsNeedNotick(int nScene, int nVip)
    {
        Dictionary<int, Tab_WorldBoss>.Enumerator it = DataInstance<Tab_WorldBoss>.Instance.GetData().GetEnumerator();
        while (it.MoveNext())
        {
            if (it.Current.Value.SceneID == nScene)
            {
                if (it.Current.Value.CostItemID > 0)
                {
                    return true;
                }
                else
                {
                    if (it.Current.Value.VIPLimit > nVip)
                    {
                        return true;
                    }
                    break;
                }
            }
        }
        it.Dispose();
        return false;
    }

    /// <summary>
    /// Returns the key of the first matching row the enumeration yields, or -1 when no row uses the
    /// scene.
    /// </summary>
    public static int GetWorldBossIdBySceneId(int nSceneId)
    {
        int nId = -1;
        Dictionary<int, Tab_WorldBoss>.Enumerator it = DataInstance<Tab_WorldBoss>.Instance.GetData().GetEnumerator();
        while (it.MoveNext())
        {
            if (it.Current.Value.SceneID == nSceneId)
            {
                nId = it.Current.Key;
                break;
            }
        }
        it.Dispose();
        return nId;
    }

    /// <summary>
    /// Resets the stored scene instance and position through their properties. GoToBossId is left
    /// unchanged.
    /// </summary>
    public void ClearPosition()
    {
        SceneInstId = 0;
        PosX = 0f;
        PosZ = 0f;
    }
    /// <summary>
    /// Handles the scene-point reset for two scene groups, 500 to 502 and 610 to 612. It reads
    /// today's count and cap, builds the confirmation text and opens a box whose callback is the
    /// matching panel method. In any other scene it does nothing.
    /// </summary>
    public void RequestDelScenePoint()
    {
        int nCurCount = 0;
        int nMaxCount = 0;
        int nCostNum = 0;
        string sTips = "";
        int nSceneClass = GameManager.gameManager.PlayerDataPool.CurSceneClassId;
        if (nSceneClass == 500 || nSceneClass == 501 || nSceneClass == 502)
        {
            nCurCount = GetCount(EMissionDataId.EMDID_YiLuo_BossNum);
            nMaxCount = GetYiLuoZhanJingMaxCount();

            // The item cost comes from Tab_PackageUnlock row 5000 plus today's count. For example,
            // a count of 2 reads row 5002. A missing row makes the cost 0.
            Tab_PackageUnlock vData = DataInstance<Tab_PackageUnlock>.Instance.GetDataById(5000 + nCurCount);
            if (vData != null)
            {
                nCostNum = vData.ItemNum;
            }
            Tab_WorldBoss vWorldBossTab = null;
            Dictionary<int, Tab_WorldBoss>.Enumerator it = DataInstance<Tab_WorldBoss>.Instance.GetData().GetEnumerator();
            while (it.MoveNext())
            {
                if (it.Current.Value.SceneID == nSceneClass)
                {
                    vWorldBossTab = it.Current.Value;
                    break;
                }
            }
            it.Dispose();
            if (vWorldBossTab == null)
            {
                return;
            }
            // The text is built before the cap check, but it is only shown if the cap has not been
            // reached.
            sTips = StrDictionary.GetClientDictionaryString("#{25602}", nCostNum, vWorldBossTab.GetMoneyValue);
            if (nCurCount >= nMaxCount)
            {
                MessageTipManager.ShowTips(46300);
                return;
            }
        }
        else if (nSceneClass == 610 || nSceneClass == 611 || nSceneClass == 612)
        {
            nCurCount = GetCount(EMissionDataId.EMDID_KuangMai_BossNum);
            nMaxCount = GetShenShiKuangMaiMaxCount();


            // This group uses the 7000 range of the same table. For example, a count of 3 reads
            // row 7003.
            Tab_PackageUnlock vData = DataInstance<Tab_PackageUnlock>.Instance.GetDataById(7000 + nCurCount);
            if (vData != null)
            {
                nCostNum = vData.ItemNum;
            }
            sTips = StrDictionary.GetClientDictionaryString("#{4716}", nCostNum);
            if (nCurCount >= nMaxCount)
            {
                MessageTipManager.ShowTips(4718);
                return;
            }
        }
        nSceneClass = GameManager.gameManager.PlayerDataPool.CurSceneClassId;
        if (nSceneClass == 500 || nSceneClass == 501 || nSceneClass == 502)
        {
            MessageBoxLogic.OpenOKCancelBox(sTips, null, ShowDelScenePointPanel);
        }
        else if (nSceneClass == 610 || nSceneClass == 611 || nSceneClass == 612)
        {
            MessageBoxLogic.OpenOKCancelBox(sTips, null, ShowShenShiKuangMaiDelScenePointPanel);
        }
    }
    /// <summary>
    /// Picks the first boss row whose scene is in ShenShiKuangMai and compares the held cost items
    /// with today's unlock cost. When the player has too few items, the tip window is shown with
    /// ShenShiKuangMaiDelScenePoint as its OK callback; otherwise the reset goes straight ahead.
    /// </summary>
    public void ShowShenShiKuangMaiDelScenePointPanel()
    {
        Tab_WorldBoss tabData = null;
        Dictionary<int, Tab_WorldBoss>.Enumerator it = DataInstance<Tab_WorldBoss>.Instance.GetData().GetEnumerator();
        while (it.MoveNext())
        {
            if (Utils.IsInShenShiKuangMai(it.Current.Value.SceneID))
            {
                tabData = it.Current.Value;
                break;
            }
        }
        it.Dispose();
        if (tabData == null)
        {
            return;
        }
        int nCount = GetCount(EMissionDataId.EMDID_KuangMai_BossNum);
        int nItemCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tabData.CostItemID);
        int nCostNum = 0;
        Tab_PackageUnlock vData = DataInstance<Tab_PackageUnlock>.Instance.GetDataById(7000 + nCount);
        if (vData != null)
        {
            nCostNum = vData.ItemNum;
        }
        if (nItemCount < nCostNum)
        {
            UIManager.ShowUI(UIInfo.TipGotoWorldBossUI, TipGotoWorldBossUILogic.OnShowUIWithDel, tabData.Id, (TipGotoWorldBossUILogic.OnOkBtnClick)ShenShiKuangMaiDelScenePoint);
        }
        else
        {
            ShenShiKuangMaiDelScenePoint(tabData.Id);
        }
    }
    /// <summary>
    /// Recomputes the count, held items and cost instead of trusting the panel's values, because it
    /// also runs later as a tip-window callback. When items run short, the missing items are paid
    /// for in money; otherwise only the reset request is sent.
    /// </summary>
    public void ShenShiKuangMaiDelScenePoint(int nId)
    {
        UIManager.CloseUI(UIInfo.TipGotoWorldBossUI);
        Tab_WorldBoss tabData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(nId);
        if (tabData == null)
        {
            return;
        }
        int nCount = GetCount(EMissionDataId.EMDID_KuangMai_BossNum);
        int nItemCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tabData.CostItemID);
        int nCostNum = 0;
        Tab_PackageUnlock vData = DataInstance<Tab_PackageUnlock>.Instance.GetDataById(7000 + nCount);
        if (vData != null)
        {
            nCostNum = vData.ItemNum;
        }
        if (nItemCount < nCostNum)
        {
            PlayerData.MONEY vMoney = GameManager.gameManager.PlayerDataPool.Money;
            long nMoney = vMoney.GetMoneyByType(21) + vMoney.GetMoneyByType(1);
            // The money check multiplies MoneyCost by (item cost minus items held). With item
            // cost 5 and 2 items held, three times MoneyCost is required.
            int nMoneyCost = nCostNum - nItemCount;
            if (nMoney < tabData.MoneyCost * nMoneyCost)
            {
                MessageTipManager.ShowTips(3103);
                return;
            }
        }
        GC_SearchFriend_Ret.CG_ResetShenShiKuangMaiScenePoint vRequest = new GC_SearchFriend_Ret.CG_ResetShenShiKuangMaiScenePoint();
        NetworkSystem.Instance.SendMessage(vRequest);
    }
    /// <summary>
    /// Does the same for the YiLuoZhanJing scenes, matching the boss row by the current scene id
    /// and using the 5000 range of Tab_PackageUnlock.
    /// </summary>
    public void ShowDelScenePointPanel()
    {
        Tab_WorldBoss tabData = null;
        Dictionary<int, Tab_WorldBoss>.Enumerator it = DataInstance<Tab_WorldBoss>.Instance.GetData().GetEnumerator();
        while (it.MoveNext())
        {
            if (GameManager.gameManager.PlayerDataPool.CurSceneClassId == it.Current.Value.SceneID)
            {
                tabData = it.Current.Value;
                break;
            }
        }
        it.Dispose();
        if (tabData == null)
        {
            return;
        }
        int nCount = GetCount(EMissionDataId.EMDID_YiLuo_BossNum);
        int nItemCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tabData.CostItemID);
        int nCostNum = 0;
        Tab_PackageUnlock vData = DataInstance<Tab_PackageUnlock>.Instance.GetDataById(5000 + nCount);
        if (vData != null)
        {
            nCostNum = vData.ItemNum;
        }
        if (nItemCount < nCostNum)
        {
            UIManager.ShowUI(UIInfo.TipGotoWorldBossUI, TipGotoWorldBossUILogic.OnShowUIWithDel, tabData.Id, (TipGotoWorldBossUILogic.OnOkBtnClick)DelScenePoint);
        }
        else
        {
            DelScenePoint(tabData.Id);
        }
    }
    /// <summary>
    /// Closes the tip window first, since it may be the caller. It then recomputes the cost, and
    /// when items run short it requires MoneyCost for each missing item before sending the
    /// YiLuoZhanJing reset request.
    /// </summary>
    public void DelScenePoint(int nId)
    {
        UIManager.CloseUI(UIInfo.TipGotoWorldBossUI);
        Tab_WorldBoss tabData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(nId);
        if (tabData == null)
        {
            return;
        }
        int nCount = GetCount(EMissionDataId.EMDID_YiLuo_BossNum);
        int nItemCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tabData.CostItemID);
        int nCostNum = 0;
        Tab_PackageUnlock vData = DataInstance<Tab_PackageUnlock>.Instance.GetDataById(5000 + nCount);
        if (vData != null)
        {
            nCostNum = vData.ItemNum;
        }
        if (nItemCount < nCostNum)
        {
            PlayerData.MONEY vMoney = GameManager.gameManager.PlayerDataPool.Money;
            long nMoney = vMoney.GetMoneyByType(21) + vMoney.GetMoneyByType(1);
            // For example, a cost of 4 with 1 item held needs three times MoneyCost from the
            // combined money of types 21 and 1.
            int nMoneyCost = nCostNum - nItemCount;
            if (nMoney < tabData.MoneyCost * nMoneyCost)
            {
                MessageTipManager.ShowTips(3103);
                return;
            }
        }
        GC_SearchFriend_Ret.CG_ResetYiLuoZhanJingScenePoint vRequest = new GC_SearchFriend_Ret.CG_ResetYiLuoZhanJingScenePoint();
        NetworkSystem.Instance.SendMessage(vRequest);
    }
}
