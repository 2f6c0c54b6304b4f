/*
 * Keeps a list of (Id, Level) units. It checks Tab_PetSoulStone rows against that list, the pet
 * level, star soul data and the backpack to decide unlocking, level-up and a red point per type.
 */
using System.Collections.Generic;
using Shark;

public class PetSoulStoneData
{
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDPetSoulStoneUnit> m_lstPetSoulStoneList =
        new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDPetSoulStoneUnit>();

    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDPetSoulStoneUnit> PetSoulStoneList
    {
        get { return m_lstPetSoulStoneList; }
    }

    public PetSoulStoneData()
    {
        m_lstPetSoulStoneList.Clear();
    }

    /// <summary>
    /// Replaces the contents with the given elements but keeps the same list object, so references
    /// taken from PetSoulStoneList stay valid. A null argument makes AddRange throw.
    /// </summary>
    public void Init(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDPetSoulStoneUnit> list)
    {
        m_lstPetSoulStoneList.Clear();
        m_lstPetSoulStoneList.AddRange(list);
    }

    /// <summary>
    /// Updates the level of an existing Id; otherwise appends a new unit.
    /// </summary>
    public void AddPetSoulStoneUnit(int nId, int nLevel)
    {
        for (int i = 0; i < m_lstPetSoulStoneList.Count; ++i)
        {
            if (m_lstPetSoulStoneList[i].Id == nId)
            {
                m_lstPetSoulStoneList[i].Level = nLevel;
                return;
            }
        }

        var unit = new GC_DispatchEventList.GC_SearchFriend_Ret.SMDPetSoulStoneUnit();
        unit.Id = nId;
        unit.Level = nLevel;
        m_lstPetSoulStoneList.Add(unit);
    }

    /// <summary>
    /// Ids without a unit read as level 0.
    /// </summary>
    public int GetPetSoulStoneLevel(int nId)
    {
        for (int i = 0; i < m_lstPetSoulStoneList.Count; ++i)
        {
            if (m_lstPetSoulStoneList[i].Id == nId)
                return m_lstPetSoulStoneList[i].Level;
        }
        return 0;
    }
    /// <summary>
    /// Returns true at the first row of type nType that can level up.
    /// </summary>
    public bool CanShowRedPoint(int nType)
    {
        var dictAll = DataInstance<Tab_PetSoulStone>.Instance.GetData();
        foreach (var dataUnit in dictAll)
        {
            var tab = dataUnit.Value;
            if (tab.Type != nType)
                continue;
            if (CanLevelUp(dataUnit.Key))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Needs an existing row, an unlocked stone, a current level below the row's Level cap and at
    /// least one ItemID item in the backpack. Example: level 3, cap 5 and one item give true.
    /// </summary>
    public bool CanLevelUp(int nId)
    {
        var tab = DataInstance<Tab_PetSoulStone>.Instance.GetDataById(nId);
        if(tab == null)
        {
            return false;
        }

        if(!IsUnLock(nId))
        {
            return false;
        }

        if(GetPetSoulStoneLevel(nId) >= tab.Level)
        {
            return false;
        }

        if(GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tab.ItemID) <= 0)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// A negative UnlockLimit unlocks rows of type 1 or 2. Type 1 needs pet level ≥ UnlockLimit.
    /// Type 2 treats UnlockLimit as a star soul id whose level must be above 0. Every other type
    /// stays locked.
    /// </summary>
    public bool IsUnLock(int nId)
    {
        var tab = DataInstance<Tab_PetSoulStone>.Instance.GetDataById(nId);
        if (tab == null)
        {
            return false;
        }

        if(tab.Type == 1)
        {
            if (tab.UnlockLimit < 0 || tab.UnlockLimit <= GameManager.gameManager.PlayerDataPool.PetData.Level)
            {
                return true;
            }
        }
        else if(tab.Type == 2)
        {
            if (tab.UnlockLimit < 0 || GameManager.gameManager.PlayerDataPool.StarSoulData.GetStarSoulLevel(tab.UnlockLimit) > 0)
            {
                return true;
            }
        }
        return false;
    }
    
}
