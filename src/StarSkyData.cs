/*
 * Holds Yin and Yang levels, the equipped skill bag and the learned Yin and Yang skills. It turns
 * these, together with tables, backpack, money and VIP level, into red-point flags. SycStarSkyData
 * overwrites the levels and lists from a message. The unlock checks scan the learned lists in
 * order, and StarSkyRedPoint combines the three area checks.
 */
using System.Collections.Generic;
using Games.Item;
using Shark;

public partial class StarSkyData
{
    private int m_YinLevel;
    private int m_YangLevel;

    private long m_YinNowMoney;
    private long m_YangNowMoney;

    private int m_YinSkillLevel;


    private int m_SkillBagCount;

    /// <summary>
    /// Skill id for each bag slot, indexed by slot number.
    /// </summary>
    private List<int> m_SkillBag;

    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDStarSkyYinSkillData> m_YinSKillList;
    private List<int> m_YangSkillList;

    public int YinLevel
    {
        set { m_YinLevel = value; }
        get { return m_YinLevel; }
    }

    public int YangLevel
    {
        set { m_YangLevel = value; }
        get { return m_YangLevel; }
    }

    public long YinNowMoney
    {
        set { m_YinNowMoney = value; }
        get { return m_YinNowMoney; }
    }

    public long YangNowMoney
    {
        set { m_YangNowMoney = value; }
        get { return m_YangNowMoney; }
    }

    public int YinSkillLevel
    {
        set { m_YinSkillLevel = value; }
        get { return m_YinSkillLevel; }
    }

    public int SkillBagCount
    {
        set { m_SkillBagCount = value; }
        get { return m_SkillBagCount; }
    }

    /// <summary>
    /// Slots past the end of the bag give 0; id must not be negative.
    /// </summary>
    public int EquipedSkill(int id)
    {
        if(m_SkillBag.Count > id)
        {
            return m_SkillBag[id];
        }
        return 0;
    }

    /// <summary>
    /// id must already be a valid index. Negative skill ids are stored as 0, the same value
    /// EquipedSkill returns for a missing slot.
    /// </summary>
    public void SetSkillBag(int id, int skillid)
    {
        m_SkillBag[id] = skillid >= 0 ? skillid : 0;
    }

    public List<int> YangSkillList
    {
        get
        {
            return m_YangSkillList;
        }
    }

    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDStarSkyYinSkillData> YinSkillList
    {
        get
        {
            return m_YinSKillList;
        }
    }

    /// <summary>
    /// Updates the level of an existing Id in the Yin list or appends a new entry.
    /// </summary>
    public void SetYinSkill(int id, int lv)
    {
        for (int i = 0; i < m_YinSKillList.Count; ++i)
        {
            if (m_YinSKillList[i].Id == id)
            {
                m_YinSKillList[i].Level = lv;
                return;
            }
        }
        GC_DispatchEventList.GC_SearchFriend_Ret.SMDStarSkyYinSkillData data = new GC_DispatchEventList.GC_SearchFriend_Ret.SMDStarSkyYinSkillData();
        data.Id = id;
        data.Level = lv;
        m_YinSKillList.Add(data);
    }

    /// <summary>
    /// Appends without checking for duplicates.
    /// </summary>
    public void SetYangSkill(int id)
    {
        m_YangSkillList.Add(id);
    }

    /// <summary>
    /// Every number starts at -1. SycStarSkyData later sets only the two levels, so money,
    /// YinSkillLevel and SkillBagCount stay -1 until their setters run.
    /// </summary>
    public StarSkyData()
    {
        m_YinLevel = -1;
        m_YangLevel = -1;

        m_YinNowMoney = -1;
        m_YangNowMoney = -1;

        m_YinSkillLevel = -1;

        m_SkillBagCount = -1;

        m_SkillBag = new List<int>();
        m_YangSkillList = new List<int>();
        m_YinSKillList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDStarSkyYinSkillData>();
    }

    /// <summary>
    /// Slot 0 is always open, slot 1 needs YangLevel 300 and slot 2 needs VIP level 5. From slot 3
    /// on, slot i opens when i - 3 ≤ SkillBagCount: with SkillBagCount 1, slots 3 and 4 open, while
    /// the initial -1 opens none.
    /// </summary>
    public bool SkillBagIsUnLock(int i)
    {
        switch(i)
        {
            case 0:
                return true;
            case 1:
                return m_YangLevel >= 300;
            case 2:
                return GameManager.gameManager.PlayerDataPool.VipLvl >= 5;
            default:
                return (i - 3) <= m_SkillBagCount;
        }
    }

    /// <summary>
    /// Needs YangLevel ≥ UnLockLevel and enough ItemId items. It then scans the learned Yang ids: a
    /// learned FrontSkill gives true, but a learned SkllExId gives false at once. An empty learned
    /// list therefore gives false.
    /// </summary>
    public bool CanUnLockYang(int id)
    {
        var tab = DataInstance<Tab_StarSkySkillBase>.Instance.GetDataById(id);
        if (tab == null)
            return false;

        bool res = false;
        if (m_YangLevel >= tab.UnLockLevel && 
            tab.ItemCount <= GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tab.ItemId))
        {
            for (int i = 0; i < m_YangSkillList.Count; ++i)
            {
                if (m_YangSkillList[i] == tab.FrontSkill)
                    res = true;
                if(m_YangSkillList[i] == tab.SkllExId)
                {
                    res = false;
                    break;
                }
            }
        }
            
        return res;
    }

    public bool YangRedPoint()
    {
        var dictAll = DataInstance<Tab_StarSkySkillBase>.Instance.GetData();
        foreach (var dataUnit in dictAll)
        {
            if (CanUnLockYang(dataUnit.Key))
                return true;
        }

        return false;
    }


    /// <summary>
    /// Same rule as CanUnLockYang, applied to the Yin list with FrontSkill and PassiveSkillId; the
    /// level test here also reads m_YangLevel.
    /// </summary>
    public bool CanUnLockYin(int id)
    {
        var tab = DataInstance<Tab_StarSkyPassiveSkill>.Instance.GetDataById(id);
        if (tab == null)
            return false;

        bool res = false;
        if (m_YangLevel >= tab.UnLockLevel &&
            tab.ItemCount <= GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tab.ItemId))
        {
            for (int i = 0; i < m_YinSKillList.Count; ++i)
            {
                if (m_YinSKillList[i].Id == tab.FrontSkill)
                    res = true;

                if (m_YinSKillList[i].Id == tab.PassiveSkillId)
                {
                    res = false;
                    break;
                }
            }
        }

        return res;
    }

    /// <summary>
    /// Only a learned PassiveSkillId can level up. The level-up row id is 20000 + id × level, so id
    /// 3 at level 4 reads row 20012; a missing row means no level-up.
    /// </summary>
    public bool CanLevelUpYin(int id)
    {
        var tab = DataInstance<Tab_StarSkyPassiveSkill>.Instance.GetDataById(id);
        if (tab == null)
            return false;

        bool res = false;

        bool flag = false;
        int lv = 0;
        for (int i = 0; i < m_YinSKillList.Count; ++i)
        {
            if (m_YinSKillList[i].Id == tab.PassiveSkillId)
            {
                flag = true;
                lv = m_YinSKillList[i].Level;
                break;
            }
        }

        if (!flag)
            return false;

        var tabLevelUp = DataInstance<Tab_StarSkySkillLevelUp>.Instance.GetDataById(20000 + id * lv);
        if (tabLevelUp == null)
            return false;
        if (tabLevelUp.ItemCount <= GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tabLevelUp.ItemId))
        {
            res = true;
        }

        return res;
    }

    /// <summary>
    /// Returns true at the first row that can be unlocked or levelled up.
    /// </summary>
    public bool YinRedPoint()
    {
        var dictAll = DataInstance<Tab_StarSkyPassiveSkill>.Instance.GetData();
        foreach (var dataUnit in dictAll)
        {
            if (CanUnLockYin(dataUnit.Key))
                return true;

            if (CanLevelUpYin(dataUnit.Key))
                return true;
        }

        return false;
    }

    /// <summary>
    /// i = 1 reads row 10000 + YangLevel and i = 2 reads 20000 + YinLevel, so YangLevel 15 reads
    /// 10015. Any other i looks up -1. True when the money of the row's MoneyType covers MoneyCost.
    /// </summary>
    public bool CanLevelUp(int i)
    {
        int id = -1;
        if (i == 1)
        {
            id = i * 10000 + m_YangLevel;
        }
        else if(i == 2)
        {
            id = i * 10000 + m_YinLevel;
        }

        var tab = DataInstance<Tab_StarSkyLevelUp>.Instance.GetDataById(id);
        if (tab == null)
            return false;

        if (GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(tab.MoneyType) >= tab.MoneyCost)
            return true;
        return false;
    }

    /// <summary>
    /// True if any backpack item's common item row has UseLogicId 53.
    /// </summary>
    public bool CanFenJie()
    {
        List<CItem> items = GameManager.gameManager.PlayerDataPool.BackPack.GetList();
        for(int i = 0; i < items.Count; i++)
        {
            if(items[i].GetCommonItemTab.UseLogicId == 53)
            {
                return true;
            }
        }
        return false;
    }

    public bool WuRedPoint()
    {
        if (CanFenJie() || CanLevelUp(1) || CanLevelUp(2))
            return true;
        return false;
    }

    /// <summary>
    /// Evaluates Wu, then Yin, then Yang, and stops at the first true.
    /// </summary>
    public bool StarSkyRedPoint()
    {
        return WuRedPoint() || YinRedPoint() || YangRedPoint();
    }

    /// <summary>
    /// List is a reference type, so the message's lists become the stored ones; SetSkillBag,
    /// SetYinSkill and SetYangSkill then change those same lists.
    /// </summary>
    public void SycStarSkyData(GC_DispatchEventList.GC_SearchFriend_Ret.SMDStarSkyData data)
    {
        m_YinLevel = data.YinLevel;
        m_YangLevel = data.YangLevel;

        m_SkillBag = data.EquipedYinSkillList;
        m_YinSKillList = data.YinSkillList;
        m_YangSkillList = data.YangSkillList;

        GameManager.gameManager.PlayerDataPool.AttrData.CurWarpath = data.Warpath;
    }
}
