/*
 * Tracks chapter progress and which chapter rewards have been claimed. Progress is a single int
 * encoding chapter * 1000 + percent, which MissionSectionId and MissionSectionPercent split apart.
 * Reward state is a bitfield in which bit i marks chapter i + 1 as claimed. UpdateMissionProc
 * applies incoming progress to the player data pool's instance and fires section events, reading
 * the unclaimed-reward state before it overwrites progress. ClearData must run before the reward
 * bits are read.
 */
using System.Collections.Generic;
using Games.GlobeDefine;
using Shark;
using UnityEngine;

public class MissionSectionData
{
	private int m_missionSectionProc;
    private byte[] m_missionSectionReward;
    
    /// <summary>
    /// 章节奖励状态
    /// </summary>
    public byte[] MissionSectionReward
    {
        get { return m_missionSectionReward; }
        set { m_missionSectionReward = value; }
    }

    /// <summary>
    /// 章节进度
    /// </summary>
    public int MissionSectionProc
    {
        get { return m_missionSectionProc; }
        set { m_missionSectionProc = value; }
    }

	/// <summary>
	/// 初始化（清空数据）
	/// </summary>
	public void ClearData()
	{
        // Ten bytes give 80 reward bits, and 1000 decodes as chapter 1 at 0 percent.
        m_missionSectionReward = new byte[10];
        m_missionSectionProc = 1000;
	}

    /// <summary>
    /// 得到一个未领取奖励章节id（pc端接口）
    /// </summary>
    /// <returns>大于0则返回章节id，-1则出错，0则无章节领取</returns>
    public int MissionSectionIdOfUnGetReward
    {
        get 
        {
            // Scans every table chapter once all are complete, otherwise chapters 1 through the
            // current one, and returns the first unclaimed. Example: progress 3045 with only bit 0
            // set returns 2. With none unclaimed it returns the current chapter if at 100 percent,
            // else -1.
            int nTargetId = 0;
            int nCompletedSectionId = MissionSectionId;
            if (IsAllSectionComplete)
            {
                nTargetId = DataInstance<Tab_MissionSectionReward>.Instance.GetData().Count;
            }
            else
            {
                nTargetId = nCompletedSectionId;
            }
            for (int i = 0; i < nTargetId; i++)
            {
                if (!BitOperator.GetBitFlag(m_missionSectionReward, i))
                {
                    return i + 1;
                }
            }

            if (MissionSectionPercent == 100)
            {
                return nCompletedSectionId;
            }
            return -1;
        }
    }

    /// <summary>
    /// 是否能够领取章节奖励（pc接口）
    /// </summary>
    /// <returns></returns>
    public bool IsCanGetSectionReward()
    {
        // Once all chapters are complete, any unclaimed id within the table counts. Otherwise an
        // unclaimed earlier chapter or a current chapter at 100 percent counts, since && binds
        // before ||.
        int nUnGetId = MissionSectionIdOfUnGetReward;
        if (IsAllSectionComplete)
        {
            Dictionary<int, Tab_MissionSectionReward> Reward = DataInstance<Tab_MissionSectionReward>.Instance.GetData();
            if (nUnGetId > 0 && nUnGetId <= Reward.Count)
            {
                return true;
            }
            return false;
        }
        else
        {
            return nUnGetId > 0 && nUnGetId < MissionSectionId || MissionSectionPercent == 100;
        }
    }

    /// <summary>
    /// 获取章节
    /// </summary>
    public int MissionSectionId
    {
        get
        {
            // Integer division: 3045 gives chapter 3.
            return m_missionSectionProc / 1000;
        }
    }

    /// <summary>
    /// 获取当前章节的完成进度（百分比）
    /// </summary>
    public int MissionSectionPercent
    {
        get
        {
            // Remainder: 3045 gives 45.
            return m_missionSectionProc % 1000;
        }
    }

    /// <summary>
    /// 是否所有章节已经完成
    /// </summary>
    public bool IsAllSectionComplete
    {
        get
        {
            // True when the decoded chapter has no reward row, so progress past the last chapter
            // counts as complete.
            return DataInstance<Tab_MissionSectionReward>.Instance.GetDataById(MissionSectionId) == null;
        }
    }

    /// <summary>
    /// 判断并刷新进度
    /// </summary>
    /// <param name="nMissionSectionProc"></param>
    public void UpdateMissionProc(bool bIsInit, bool bIsMissionCompelete, int nMissionSectionProc)
    {
        // Acts on the instance held by the player data pool, which need not be this object.
        MissionSectionData missionData = GameManager.gameManager.PlayerDataPool.MissionSectionData;
        if (bIsInit)
        {
            // On init, progress may only stay the same or grow; a smaller value is logged and
            // dropped.
            if (nMissionSectionProc >= missionData.MissionSectionProc)
            {
                missionData.MissionSectionProc = nMissionSectionProc;
            }
            else
            {
                Debug.LogError("章节进度错误:" + nMissionSectionProc);
            }
            return;
        }

        int nCurrnetSectionPercent = missionData.MissionSectionPercent;
        int nCurrentSection = missionData.MissionSectionId;

        int nSectionPercent = nMissionSectionProc % 1000;
        int nSectionId = nMissionSectionProc / 1000;

        //该接受例外情况已经完成最后一个章节
        if (nSectionId > nCurrentSection && DataInstance<Tab_MissionSectionReward>.Instance.GetDataById(nSectionId) == null)
        {
            missionData.MissionSectionProc = nMissionSectionProc;
            CEventManager.Instance.FireEvent(EEventType.SectionMissionComplete);
            return;
        }
        else if (nCurrnetSectionPercent == 100 && nSectionId <= nCurrentSection)
        {
            CEventManager.Instance.FireEvent(EEventType.SectionMissionComplete);
            return;
        }
        else
        {
            //上次章节任务进度未完成
            if (nCurrnetSectionPercent < 100)
            {
                //若进度回退或章节id变化，忽略下一步
                if (nSectionPercent < nCurrnetSectionPercent || nCurrentSection != nSectionId)
                {
                    return;
                }
            }
        }

        //查看章节中是否有不能领取的章节， 若接收章节不在列表中， 可以直接抛出一个打开章节列表界面事件
        int nCanGetRewardSection = missionData.MissionSectionIdOfUnGetReward;
        bool bBeforCanGetReward = missionData.IsCanGetSectionReward();

        //刷新数据
        missionData.MissionSectionProc = nMissionSectionProc;

        // Update events fire only for a chapter whose reward bit is still clear; a non-mission
        // update fires completion instead.
        if (bIsMissionCompelete == true)
        {
            if ((bBeforCanGetReward == false || nCanGetRewardSection == nSectionId) && missionData.IsAllSectionComplete == false)
            {
                // Keeps the bit index inside the reward array, which holds 80 bits after
                // ClearData.
                if (nSectionId > 0 && nSectionId <= missionData.MissionSectionReward.Length * 8)
                {
                    if(!BitOperator.GetBitFlag(missionData.MissionSectionReward, nSectionId - 1))
                    {
                        int nTargetMissionPercent = missionData.MissionSectionPercent;
                        CEventManager.Instance.FireEvent(EEventType.SectionMissionUpdate, nSectionId);
                        CEventManager.Instance.FireEvent(EEventType.SectionMissionPercentUpdate, nTargetMissionPercent);
                    }
                }
                else
                {
                    Debug.LogError("任务回档:id=" + nSectionId);
                }
            }
        }
        else
        {
            CEventManager.Instance.FireEvent(EEventType.SectionMissionComplete);
        }
    }
}
