/*
 * Holds client-side PvP state: score, matching flag, mode, two reward counters, the player's rank
 * entry and the top-player list. It also holds a flag whose setter raises UI events. CleanUp
 * returns all of it to defaults.
 */
using Shark;
using UnityEngine;
using System.Collections.Generic;

public partial class PvPContestData
{
    public static int PVP_ACTIVITY_BASE_ID = 8;

    public bool IsOnlyShowMine { get; set; }
    public int BattleScore { get; set; }
    public bool IsOnMatching { get; set; }
    public EPvpType PvpType { get; set; }
    public int FirstWinReward = 0;
    public int FiveBattleReward = 0;
    public GC_DispatchEventList.GC_SearchFriend_Ret.SMDPvpRankData RankData = new GC_DispatchEventList.GC_SearchFriend_Ret.SMDPvpRankData();
    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDPvpTopPlayer> TopRankData = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDPvpTopPlayer>();
    private bool m_isShowPvpEntryBtn = false;
    public bool IsShowPvpEntryBtn
    {
        // Every assignment fires the show or hide event, even when the value does not change.
        set
        {
            m_isShowPvpEntryBtn = value;
            if (m_isShowPvpEntryBtn)
            {
                CEventManager.Instance.FireEvent(EEventType.OnShowMainChengHao);
            }
            else
            {
                CEventManager.Instance.FireEvent(EEventType.OnHideMainChengHao);
            }
        }
        get
        {
            return m_isShowPvpEntryBtn;
        }
    }
    public void CleanUp()
    {
        BattleScore = 0;
        // Assigns the backing field directly, so resetting does not fire the hide event.
        m_isShowPvpEntryBtn = false;
        IsOnlyShowMine = false;
        IsOnMatching = false;
        PvpType = EPvpType.ePvp_Type_Normal;
        RankData = new GC_DispatchEventList.GC_SearchFriend_Ret.SMDPvpRankData();
        // TopRankData is emptied in place while RankData gets a new object, so code still holding
        // the old list sees it empty.
        TopRankData.Clear();
        FirstWinReward = 0;
        FiveBattleReward = 0;
    }
}
