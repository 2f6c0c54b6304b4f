/*
 * Holds activity counters, buff, damage, rank and a rank list. The constructor calls Clear, so a
 * new instance starts with no activity type, zero counters and Rank -1.
 */
using Shark;
using System.Collections.Generic;

public class QianFaMoKuData
{
    public GongChengActivityType ActivityType;
    public int NormalBossNum;
    public int SmallBossNum;
    public int Buff;
    public long Damage = 0;
    public int Rank = -1;
    public int BossHP;
    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit> m_list = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit>();
    public QianFaMoKuData()
    {
        Clear();
    }
    public void Clear()
    {
        ActivityType = GongChengActivityType.None;
        NormalBossNum = 0;
        SmallBossNum = 0;
        Buff = 0;
        Damage = 0;
        Rank = -1;
        m_list.Clear();
    }
}
