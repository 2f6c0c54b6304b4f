/*
 * Holds a player's activated artifacts and the ids of the equipped ones. Init fills them from a
 * server message, and AddNewArtifact and ArtifactLevelUp update them in place. Red-point checks
 * look up each artifact's Tab_ArtifactBase row and branch on its Class. Class 1 shows a red point
 * when the backpack holds the level-up cost. Class 3 shows one when the artifact could fill a free
 * equip slot or beats an equipped artifact's combat value. Lookups are linear scans of
 * ArtifactList by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shark;
public class ArtifactData
{
    /// <summary>
    /// Lookups by Id return the first unit with a matching Id, so a later duplicate is never
    /// reached.
    /// </summary>
    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDArtifactUnit> ArtifactList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDArtifactUnit>();

    /// <summary>
    /// Ids of equipped artifacts; class-3 red points treat 2 entries as a full set.
    /// </summary>
    public List<int> SelectList = new List<int>();

    private int m_GetNewArtifactId = -1;
    public int GetNewArtifactId
	{
        get
		{
            return m_GetNewArtifactId;
		}
        set
		{
            m_GetNewArtifactId = value;
		}
	}

    public ArtifactData()
    {
        CleanUp();
    }

    private int m_ShowArtifactId = -1;
    public int ShowArtifactId
    {
        get
        {
            return m_ShowArtifactId;
        }

        set
        {
            m_ShowArtifactId = value;
        }
    }

    private bool m_IsFirstEnter;
    public bool IsFirstEnter
    {
        get
        {
            return m_IsFirstEnter;
        }

        set
        {
            m_IsFirstEnter = value;
        }
    }

    /// <summary>
    /// Only the two lists are reset; GetNewArtifactId, ShowArtifactId and IsFirstEnter keep their
    /// values.
    /// </summary>
    public void CleanUp()
    {
        ArtifactList.Clear();
        SelectList.Clear();
    }

    public void Init(GC_DispatchEventList.GC_SearchFriend_Ret.SMDArtifactData vData)
    {
        // Clearing first makes Init replace the previous state instead of appending to it.
        CleanUp();
        /********获取所有已激活神器数据***********/
        ArtifactList.AddRange(vData.ArtifactList);
        /********所有已装备的神器数据***********/
        SelectList.AddRange(vData.SelectList);
    }
    /*******获得新神器，添加***********/
    public void AddNewArtifact(GC_DispatchEventList.GC_SearchFriend_Ret.SMDArtifactUnit vUnit)
    {
        ArtifactList.Add(vUnit);
    }
    /*********普通神器升级，传入要改变的新数据***********/
    public void ArtifactLevelUp(GC_DispatchEventList.GC_SearchFriend_Ret.SMDArtifactUnit unit)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.SMDArtifactUnit vUnitData = GetArtifactUnitById(unit.Id);
        // An update for an Id not in ArtifactList is dropped, not added.
        if(vUnitData != null)
        {
            vUnitData.Level = unit.Level;
            // Exp is copied only when the message carries it, so a level-only update keeps the
            // stored experience.
            if(unit.ExpSpecified)
            {
                vUnitData.Exp = unit.Exp;
            }
        }
    }
    //获得指定神器Id
    public GC_DispatchEventList.GC_SearchFriend_Ret.SMDArtifactUnit GetArtifactUnitById(int nId)
    {
        for (int i = 0; i < ArtifactList.Count; i++)
			{
			    if(ArtifactList[i].Id == nId)
                {
                    return ArtifactList[i];
                }
			}
        return null;
    }

    public bool IsArtifactActivated(int artifactId)
    {
        return (GetArtifactUnitById(artifactId) != null);
    }

    /********红点************/
    public bool CanShowRedPoint()
    {
        for (int i = 0; i < ArtifactList.Count; i++)
        {
            if(CanShowRedPoint(ArtifactList[i]))
                return true;
        }
        return false;
    }

    //每一类神器都求出是否显示，都没有的话标签不显示红点
    public bool CanClassShowRedPoint(int nClass)
    {
        for (int i = 0; i < ArtifactList.Count; i++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDArtifactUnit unit = ArtifactList[i];
            Tab_ArtifactBase tab = DataInstance<Tab_ArtifactBase>.Instance.GetDataById(unit.Id);
            if (tab == null)
                continue;
            if (tab.Class != nClass)
                continue;
            if (CanShowRedPoint(unit))
                return true;
        }
        return false;
    }

    public bool CanShowRedPoint(int nId)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.SMDArtifactUnit vUnit = GetArtifactUnitById(nId);
        if(vUnit == null)
        {
            return false;
        }
        else
        {
            return CanShowRedPoint(vUnit);
        }
    }

    public bool CanShowRedPoint(GC_DispatchEventList.GC_SearchFriend_Ret.SMDArtifactUnit vUnit)
    {
        if (vUnit == null)
        {
            return false;
        }

        Tab_ArtifactBase tab = DataInstance<Tab_ArtifactBase>.Instance.GetDataById(vUnit.Id);
        if (tab == null)
            return false;

        // Class 1 goes through CanLevelUp and class 3 through the equip checks below. Any other
        // class, or an artifact with no table row, never shows a red point.
        if(1 == tab.Class)
        {
            return CanLevelUp(vUnit);
        }
        else if(3 == tab.Class)
        {
            //如果已经装备就不显示
            if(SelectList.Contains(vUnit.Id))
                return false;

            //如果数量足够，且装备的不到2个
            if(GetArtifactCountByClass(tab.Class) > SelectList.Count && SelectList.Count < 2)
            {
                return true;
            }

            //如果战力更高，就显示
            for (int i = 0; i < SelectList.Count; i++)
            {
                GC_DispatchEventList.GC_SearchFriend_Ret.SMDArtifactUnit unit = GetArtifactUnitById(SelectList[i]);
                if (unit == null)
                    continue;
                // Equipped ids missing from ArtifactList are skipped; beating any one of the
                // others is enough.
                if(GetArtifactCombat(vUnit.Id,vUnit.Level) > GetArtifactCombat(unit.Id,unit.Level))
                {
                    return true;
                }
            }
        }
        return false;
    }

    private int GetArtifactCountByClass(int nClass)
    {
        int count = 0;
        for (int i = 0; i < ArtifactList.Count; i++)
        {
            Tab_ArtifactBase tab = DataInstance<Tab_ArtifactBase>.Instance.GetDataById(ArtifactList[i].Id);
            if (tab == null)
                continue;
            if(tab.Class == nClass)
                count++;
        }
        return count;
    }

    /*********升级所需道具是否充足************/
    public bool CanLevelUp(GC_DispatchEventList.GC_SearchFriend_Ret.SMDArtifactUnit vUnit)
    {
        Tab_ArtifactBase tab = DataInstance<Tab_ArtifactBase>.Instance.GetDataById(vUnit.Id);
        if (tab == null)
            return false;

        if(1 != tab.Class)
            return false;

        // Level rows are keyed as Id * 1000 + Level. For example, artifact 12 at level 5 reads row
        // 12005, and row 12006 must also exist, so an artifact with no next row returns false.
        int nLocalId = vUnit.Id*1000 + vUnit.Level;
        Tab_ArtifactBaseLevelUp levelUpTab = DataInstance<Tab_ArtifactBaseLevelUp>.Instance.GetDataById(nLocalId);
        if (levelUpTab == null)
            return false;

        Tab_ArtifactBaseLevelUp nextLevelUpTab = DataInstance<Tab_ArtifactBaseLevelUp>.Instance.GetDataById(nLocalId + 1);
        if (nextLevelUpTab == null)
            return false;

        // The cost comes from the current level's row and is compared with the backpack count of
        // that item.
        int Count = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(levelUpTab.CostItemId);
        if (Count < levelUpTab.CostItemCount)
            return false;

        return true;
    }

    public int GetLadderBeginArtifactId()
    {
        // CurServerTime * 10000 is used as DateTime ticks, so the server time is read as
        // milliseconds since 0001-01-01; only the month is kept.
        int nMonth = new DateTime(ServerTimeHelper.CurServerTime * 10000L).Month;
        // Only the first Tab_Ladder entry is read. First throws on an empty table, so the null
        // check below only covers a null row.
        Shark.Tab_Ladder tabInfo = DataInstance<Tab_Ladder>.Instance.GetData().First().Value;
        if (tabInfo == null)
        {
            return -1;
        }
        else
        {
            // Odd months give DIdShenQi, even months SIdShenQi.
            if (nMonth % 2 == 1)
            {
                return tabInfo.DIdShenQi;
            }
            else
            {
                return tabInfo.SIdShenQi;
            }
        }
    }

    public bool IsSelectArtifact(int nId)
    {
        return SelectList.Contains(nId);
    }

    public int GetArtifactCombat(int nId,int nLevel)
    {
        // Uses the same Id * 1000 + Level key as CanLevelUp; a missing row yields 0.
        Tab_ArtifactBaseLevelUp tab = DataInstance<Tab_ArtifactBaseLevelUp>.Instance.GetDataById(nId * 1000 + nLevel);
        if (tab == null)
            return 0;
        float nPower = 0;
        for (int i = 0; i < tab.AttrIdList.Count; ++i)
        {
            int nAttrPowerId = tab.AttrIdList[i];
            // Negative attribute ids are skipped. AttrValueList is read at the same index, so the
            // two lists run in parallel.
            if(nAttrPowerId < 0)
                continue;
            nPower += tab.AttrValueList[i]*DataInstance<Tab_AttrPowerBase>.Instance.GetDataById(nAttrPowerId).Ratio;
        }
        // Example: values 100 and 50 with ratios 0.5 and 2 give 50 + 100 = 150; any fraction is
        // dropped by the int cast.
        return (int)nPower;
    }
}
