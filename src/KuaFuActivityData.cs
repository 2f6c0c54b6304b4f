/*
 * Holds one activity's Id, current points and end time as set by InitKuaFuActivityData. Later
 * point updates go through SetKuaFuPoint, which leaves the Id and end time unchanged.
 */
using UnityEngine;

public class KuaFuActivityData {

    
    int m_nKuaFuActivityId;        //活动ID
    int m_nKuaFuPoint;             //当前活动积分
    long m_lEndTime;                //活动结束时间点

    public int KuaFuActivityId
    {
        get { return m_nKuaFuActivityId; }
    }

    public int KuaFuPoint
    {
        get { return m_nKuaFuPoint; }
    }

    public long EndTime
    {
        get { return m_lEndTime; }
    }

    public void InitKuaFuActivityData(int type, int nPoint, long lEndTime)
    {
        // The type argument is stored as the activity Id.
        m_nKuaFuActivityId = type;
        m_nKuaFuPoint = nPoint;
        m_lEndTime = lEndTime;
    }

    //设置跨服活动积分
    public void SetKuaFuPoint(int nPoint)
    {
        m_nKuaFuPoint = nPoint;
    }
}
