/*
 * Keeps the player's per-component FuLing entries and the two HuLing levels, and answers whether a
 * component can be opened or levelled up. The instance state is filled either from a full snapshot
 * (one of the two FillEquipGhostData overloads) or from single-unit updates via UpdetEquipGhost.
 * The static checks do not use `this`. They read the pool's EquipGhostData through GameManager,
 * along with equipment, money and mission kill counters. Level rows in Tab_EquipFuLingLevelUp are
 * looked up by the id component*10000+level, and the next level is that id plus one.
 */
using System;
using System.Collections.Generic;
using Shark;
using SMDEquipFuLingUnit = Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipFuLingUnit;
using SMDEquipFuLingData = Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipFuLingData;
using GC_EquipGhost_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_EquipGhost_Ret;

public class EquipGhostData
{
    /// <summary>
    /// Each entry pairs a Component with a Level. Lookups scan the list in order and stop at the
    /// first match, and UpdetEquipGhost updates an existing entry rather than adding a second one,
    /// so each component appears once.
    /// </summary>
    private List<SMDEquipFuLingUnit> m_EquipGhostList;
    public List<SMDEquipFuLingUnit> EquipGhostList { get { return m_EquipGhostList; } }                 //附灵列表，全量服务器传，增量也直接更新下列表
    public int HuLingGongLevel { get; set; }                //攻的护灵
    public int HuLingYuLevel { get; set; }                  //御的护灵

    public EquipGhostData()
    {
        m_EquipGhostList = new List<SMDEquipFuLingUnit>();
    }

    //完全体数据
    public void FillEquipGhostData(GC_EquipGhost_Ret vMsg)
    {
        // A null or empty GhostList leaves the current list untouched rather than clearing it. The
        // two levels are copied only when the message marks them as specified, so absent fields
        // keep their old values.
        if (vMsg.GhostList != null && vMsg.GhostList.Count > 0)
        {
            m_EquipGhostList.Clear();
            m_EquipGhostList.AddRange(vMsg.GhostList);
        }

        if (vMsg.HuLingGongLevelSpecified)
        {
            HuLingGongLevel = vMsg.HuLingGongLevel;
        }
        if (vMsg.HuLingYuLevelSpecified)
        {
            HuLingYuLevel = vMsg.HuLingYuLevel;
        }
    }

    public void FillEquipGhostData(SMDEquipFuLingData vData)
    {
        // Unlike the message overload, this one replaces the list and both levels unconditionally,
        // so an empty UnitList clears every entry.
        m_EquipGhostList.Clear();
        m_EquipGhostList.AddRange(vData.UnitList);

        HuLingGongLevel = vData.HuLingGongLevel;
        HuLingYuLevel = vData.HuLingYuLevel;
    }


    //通过装备获取附灵等级，没有附灵则为-1
    public int GetGhostLevelByComponent(int nComponent)
    {
        // Returns the Level of the first entry whose Component matches. It returns -1 when nothing
        // matches or the list is empty, and callers add the result to component*10000 to build a
        // table id.
        if (m_EquipGhostList != null && m_EquipGhostList.Count > 0)
        {
            for (int i = 0; i < m_EquipGhostList.Count; i++)
            {
                if (m_EquipGhostList[i].Component == nComponent)
                {
                    return m_EquipGhostList[i].Level;
                }
            }
        }
        
        return -1;
    }

    //增量数据
    public void UpdetEquipGhost(SMDEquipFuLingUnit vUnit)
    {
        if (m_EquipGhostList != null)
        {
            bool bFind = false;
            // Only the Level of the stored entry is overwritten when the component is found. When
            // it is not found, the incoming unit is appended as a new entry.
            for (int i = 0; i < m_EquipGhostList.Count; i++)
            {
                if (m_EquipGhostList[i].Component == vUnit.Component)
                {
                    m_EquipGhostList[i].Level = vUnit.Level;
                    bFind = true;
                    break;
                }
            }

            if (!bFind)
            {
                m_EquipGhostList.Add(vUnit);
            }
        }
    }


    //能否开启附灵
    public static bool CheckEquipGhostCanOpen(int nComponent)
    {
        //有附灵
        if (GameManager.gameManager.PlayerDataPool.EquipGhostData.IsHaveGhost(nComponent))
        {
            // A component that already has an entry cannot be opened again, whatever its level.
            return false;
        }

        //附灵等级
        int nGhostLv = nComponent*10000 + 1;
        // The level-1 row id for component 3 is 30001. If no row exists, opening is refused.
        Tab_EquipFuLingLevelUp nData = DataInstance<Tab_EquipFuLingLevelUp>.Instance.GetDataById(nGhostLv);
        if (nData == null)
        {
            return false;
        }

        //检测前置条件（打怪or首领）
        int nNum = -1;
        // UnLockType 1 reads the monster kill count and 2 the boss kill count. Any other type
        // leaves nNum at -1, which fails the check below. The unlock passes once the count reaches
        // UnlockId.
        if (nData.UnLockType == 1)
        {
            nNum = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.ktn_monster_kill_count);
        }
        else if (nData.UnLockType == 2)
        {
            nNum = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.ktn_monster_Boss_kill_count);
        }

        if (nNum < 0)
        {
            return false;
        }

        if (nNum < nData.UnlockId)
        {
            return false;
        }

        return true;
    }


    //能否升级附灵
    public static bool CheckFuLingLevelUp(int nComponent)
    {
        //穿了装备
        if (GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipedItemByComponent(nComponent) == null)
        {
            return false;
        }

        int nLv = GameManager.gameManager.PlayerDataPool.EquipGhostData.GetGhostLevelByComponent(nComponent);
        // For example, component 3 at level 5 gives row 30005, and the next level's row is 30006.
        int nId = nComponent * 10000 + nLv;
        Tab_EquipFuLingLevelUp nData = DataInstance<Tab_EquipFuLingLevelUp>.Instance.GetDataById(nId);
        if (nData == null)
        {
            return false;
        }

        //检测下个等级，解锁条件，消耗
        Tab_EquipFuLingLevelUp nNextData = DataInstance<Tab_EquipFuLingLevelUp>.Instance.GetDataById(nId+1);
        if (nNextData == null)
        {
            return false;
        }

        // Unlocking is judged on the next level's row, but the cost comes from the current row's
        // MoneyType and MoneyNum. Both conditions must hold.
        if (IsUnLockFuLingLevel(nNextData))
        {
            if (GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(nData.MoneyType) >= nData.MoneyNum)
            {
                return true;
            }
        }

        return false;
    }


    //能否升级护灵
    public static bool CheckHuLingLevelUp()
    {
        return false;
    }


    //tab页上的功能是否开启   攻护灵是否强化
    public static bool CheckFuLingLevelUp_Gong()
    {
        List<int> nList = new List<int>();
        // Collects the components 0 through 7 that IsGongEquip accepts, then requires every one of
        // them to pass CheckFuLingLevelUp. With none collected, the result is false.
        for (int i = 0; i <= 7; i++)
        {
            if (IsGongEquip(i))
            {
                nList.Add(i);
            }
        }

        if (nList.Count <= 0)
        {
            return false;
        }

        bool bCache = true;
        for (int i = 0; i < nList.Count; i++)
        {
            bool bRe = CheckFuLingLevelUp(nList[i]);
            // &= does not short-circuit, so every collected component is checked even after one
            // has failed.
            bCache &= bRe;
        }

        return bCache;
    }


    //御护灵是否强化
    public static bool CheckFuLingLevelUp_Yu()
    {
        List<int> nList = new List<int>();
        // Same rule as the Gong check, applied to the components that IsYuEquip accepts.
        for (int i = 0; i <= 7; i++)
        {
            if (IsYuEquip(i))
            {
                nList.Add(i);
            }
        }

        if (nList.Count <= 0)
        {
            return false;
        }

        bool bCache = true;
        for (int i = 0; i < nList.Count; i++)
        {
            bool bRe = CheckFuLingLevelUp(nList[i]);
            bCache &= bRe;
        }

        return bCache;
    }


    //是否是攻护灵装备
    public static bool IsGongEquip(int nComponent)
    {
        //穿了装备
        if (GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipedItemByComponent(nComponent) == null)
        {
            return false;
        }

        int nLv = GameManager.gameManager.PlayerDataPool.EquipGhostData.GetGhostLevelByComponent(nComponent);
        int nId = nComponent * 10000 + nLv;
        Tab_EquipFuLingLevelUp nData = DataInstance<Tab_EquipFuLingLevelUp>.Instance.GetDataById(nId);
        if (nData == null)
        {
            return false;
        }

        // The current row's MoneyType decides the group: 28 here and 29 in IsYuEquip. The
        // component counts only if it is equipped and its next-level row exists and is unlocked.
        // Cost is not checked here.
        if (nData.MoneyType == 28)
        {
            Tab_EquipFuLingLevelUp nNextData = DataInstance<Tab_EquipFuLingLevelUp>.Instance.GetDataById(nId + 1);
            if (nNextData == null)
            {
                return false;
            }

            if (IsUnLockFuLingLevel(nNextData))
            {
                return true;
            }
        }

        return false;
    }


    //是否是御护灵装备
    public static bool IsYuEquip(int nComponent)
    {
        //穿了装备
        if (GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipedItemByComponent(nComponent) == null)
        {
            return false;
        }

        int nLv = GameManager.gameManager.PlayerDataPool.EquipGhostData.GetGhostLevelByComponent(nComponent);
        int nId = nComponent * 10000 + nLv;
        Tab_EquipFuLingLevelUp nData = DataInstance<Tab_EquipFuLingLevelUp>.Instance.GetDataById(nId);
        if (nData == null)
        {
            return false;
        }

        if (nData.MoneyType == 29)
        {
            Tab_EquipFuLingLevelUp nNextData = DataInstance<Tab_EquipFuLingLevelUp>.Instance.GetDataById(nId + 1);
            if (nNextData == null)
            {
                return false;
            }

            if (IsUnLockFuLingLevel(nNextData))
            {
                return true;
            }
        }

        return false;
    }


    //这个装备是否有附灵
    public bool IsHaveGhost(int nComponent)
    {
        // Matches on Component only, so an entry at any level counts.
        if (m_EquipGhostList != null)
        {
            for (int i = 0; i < m_EquipGhostList.Count; i++)
            {
                if (m_EquipGhostList[i].Component == nComponent)
                {
                    return true;
                }
            }
        }

        return false;
    }


    //能否解锁指定的附灵等级
    public static bool IsUnLockFuLingLevel(int nUnLockType, int nUnLockId)
    {
        // Same unlock rule as the table-row overload, with the type and threshold passed in
        // directly. For example, type 2 with threshold 10 passes once the boss kill count is 10 or
        // more.
        int nNum = -1;
        if (nUnLockType == 1)
        {
            nNum = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.ktn_monster_kill_count);
        }
        else if (nUnLockType == 2)
        {
            nNum = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.ktn_monster_Boss_kill_count);
        }

        if (nNum < 0)
        {
            return false;
        }

        if (nNum < nUnLockId)
        {
            return false;
        }

        return true;
    }


    /// <summary>
    /// Applies the unlock rule to values carried by a ShowItem instead of mission counters. Type 1
    /// reads LingGongCSId and type 2 reads LingYuCSId, and any other type fails.
    /// </summary>
    public static bool IsUnLockFuLingLevel_Other(int nUnLockType, int nUnLockId, ShowItem vItem)
    {
        int nNum = -1;
        if (nUnLockType == 1)
        {
            nNum = vItem.LingGongCSId;
        }
        else if (nUnLockType == 2)
        {
            nNum = vItem.LingYuCSId;
        }

        if (nNum < 0)
        {
            return false;
        }

        if (nNum < nUnLockId)
        {
            return false;
        }

        return true;
    }

    //能否解锁指定的附灵等级
    public static bool IsUnLockFuLingLevel(Tab_EquipFuLingLevelUp vData)
    {
        // A null row counts as locked, which also covers a missing next-level row passed in by
        // callers.
        if (vData == null)
        {
            return false;
        }

        int nNum = -1;
        if (vData.UnLockType == 1)
        {
            nNum = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.ktn_monster_kill_count);
        }
        else if (vData.UnLockType == 2)
        {
            nNum = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.ktn_monster_Boss_kill_count);
        }

        if (nNum < 0)
        {
            return false;
        }

        if (nNum < vData.UnlockId)
        {
            return false;
        }

        return true;
    }


    public static string GetLevelString(Tab_EquipFuLingLevelUp vData)
    {
        string strInfo = "[43596b]";
        // Steps 1 through 9 each append their own dictionary text after the fixed prefix. Any
        // other step appends nothing, leaving only the prefix and the LV part.
        switch (vData.Step)
        {
            case 1:
                strInfo += StrDictionary.GetClientDictionaryString("#{1667064}");
                break;
            case 2:
                strInfo += StrDictionary.GetClientDictionaryString("#{1667065}");
                break;
            case 3:
                strInfo += StrDictionary.GetClientDictionaryString("#{1667066}");
                break;
            case 4:
                strInfo += StrDictionary.GetClientDictionaryString("#{1667067}");
                break;
            case 5:
                strInfo += StrDictionary.GetClientDictionaryString("#{1667068}");
                break;
            case 6:
                strInfo += StrDictionary.GetClientDictionaryString("#{1667069}");
                break;
            case 7:
                strInfo += StrDictionary.GetClientDictionaryString("#{1667070}");
                break;
            case 8:
                strInfo += StrDictionary.GetClientDictionaryString("#{1667071}");
                break;
            case 9:
                strInfo += StrDictionary.GetClientDictionaryString("#{1667072}");
                break;
            default:
                break;
        }

        // A row with ShowLevel 12 ends in "LV12".
        strInfo += "  [1851a6]LV" + vData.ShowLevel;

        return strInfo;
    }

    public static string GetAttrColor(int nJie)
    {
        // Groups steps in threes: 1–3, 4–6 and 7–9 map to the first three set-stone colors.
        // Anything else, such as 0 or 10, falls back to EquipSetStoneColor_5.
        switch (nJie)
        {
            case 1:
            case 2:
            case 3:
                return ColorManager.EquipSetStoneColor_1;
            case 4:
            case 5:
            case 6:
                return ColorManager.EquipSetStoneColor_2;
            case 7:
            case 8:
            case 9:
                return ColorManager.EquipSetStoneColor_3;
            default:break;
        }

        return ColorManager.EquipSetStoneColor_5;
    }

    //每次阶级对应着20级，六阶以上维持100级
    public static int GetLayerLvl(int nJie)
    {
        // For example, step 3 gives 60 and step 6 or higher gives 100. Step 0 gives 0, and
        // negative steps give negative values.
        if (nJie < 6)
        {
            return nJie*20;
        }

        return 100;
    }

    public static int GetRealLevel(int nJie)
    {
        // Sums GetLayerLvl over steps 1 through nJie. Step 3 gives 20+40+60=120. Step 7 gives 300
        // for the first five steps plus 100 each for steps 6 and 7, 500 in total. Step 0 or less
        // gives 0.
        int nTotalLevel = 0;
        if (nJie < 6)
        {
            for (int i = nJie; i >= 1; i--)
            {
                nTotalLevel += i*20;
            }
        }
        else
        {
            for (int i = 5; i >= 1; i--)
            {
                nTotalLevel += i*20;
            }

            for (int i = nJie; i >= 6; i--)
            {
                nTotalLevel += 100;
            }
        }

        return nTotalLevel;
    }
}
