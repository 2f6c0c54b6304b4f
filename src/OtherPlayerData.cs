/*
 * Holds a snapshot of another player's attributes, appearance and shown equipment for an
 * inspection view. CleanUp resets the stats and creates the equipment list, so it must run before
 * FillOtherEquips or the equipment lookups. Percent-style stats are stored in ten-thousandths, and
 * the Get…Percent methods combine several of them multiplicatively into one ten-thousandths
 * figure. ShowModel and ShowWeapon fall back to occupation defaults when the stored id is
 * negative.
 */
using Games.GlobeDefine;
using Games.Item;
using Shark;
using System;
using System.Collections.Generic;
using UnityEngine;



public class OtherPlayerData
{
    public long HpMax
    {
        get;
        set;
    }
    public int PAttack
    {
        get;
        set;
    }
    public int PMAttack
    {
        get;
        set;
    }
    public int MAttack
    {
        get;
        set;
    }
    public int PMDefence
    {
        get;
        set;
    }
    public int Critical
    {
        get;
        set;
    }
    public int Hit
    {
        get;
        set;
    }
    public int Miss
    {
        get;
        set;
    }
    public float AttackSpeed
    {
        get;
        set;
    }
    public float MoveSpeed
    {
        get;
        set;
    }
    public int ElemAttack
    {
        get;
        set;
    }
    public int ElemDefence
    {
        get;
        set;
    }
    /// <summary>
    /// Bonus in ten-thousandths; DamageIncPercent through DamageIncPercent6 feed
    /// GetDamageIncPercent, while 7 and 8 feed GetDamageUpPercent.
    /// </summary>
    public int DamageIncPercent
    {
        get;
        set;
    }
    public int DamageIncPercent1
    {
        get;
        set;
    }
    public int DamageIncPercent2
    {
        get;
        set;
    }
    public int DamageIncPercent3
    {
        get;
        set;
    }
    public int DamageIncPercent4
    {
        get;
        set;
    }
    public int DamageIncPercent5
    {
        get;
        set;
    }
    public int DamageIncPercent6
    {
        get;
        set;
    }
    public int DamageIncPercent7
    {
        get;
        set;
    }
    public int DamageIncPercent8
    {
        get;
        set;
    }
    /// <summary>
    /// Reduction in ten-thousandths; PMDamageDecPercent through 5 feed GetPMDamageDecPercent, while
    /// 6 and 7 feed GetPMDamageDownPercent.
    /// </summary>
    public int PMDamageDecPercent
    {
        get;
        set;
    }
    public int PMDamageDecPercent1
    {
        get;
        set;
    }
    public int PMDamageDecPercent2
    {
        get;
        set;
    }
    public int PMDamageDecPercent3
    {
        get;
        set;
    }
    public int PMDamageDecPercent4
    {
        get;
        set;
    }
    public int PMDamageDecPercent5
    {
        get;
        set;
    }
    public int PMDamageDecPercent6
    {
        get;
        set;
    }
    public int PMDamageDecPercent7
    {
        get;
        set;
    }
    public int CritDamInc
    {
        get;
        set;
    }
    public int CritDamDec
    {
        get;
        set;
    }
    public int HuiXinHitRate
    {
        get;
        set;
    }
    public int HXDamageIncPercent
    {
        get;
        set;
    }
    public int MenPai
    {
        get;
        set;
    }
    public int Level
    {
        get;
        set;
    }
    public int ObjId
    {
        get;
        set;
    }
    public long Guid
    {
        get;
        set;
    }
    public int TeamId
    {
        get;
        set;
    }
    public int TeamMemberCount
    {
        get;
        set;
    }
    public int CurrentTitle
    {
        get;
        set;
    }
    public bool AvatarColorChange
    {
        get;
        set;
    }
    public List<GC_DispatchEventList.GC_SearchFriend_Ret.AvatarColorInfo> AvatarColorInfos
    {
        get;
        set;
    }
    public string GuildName
    {
        get;
        set;
    }
    public int GuildPostition
    {
        get;
        set;
    }
    public string PartnerName
    {
        get;
        set;
    }
    public int ClothModelId
    {
        get;
        set;
    }
    public int WeaponModelId
    {
        get;
        set;
    }
    public int BigLevel
    {
        get;
        set;
    }
    public int SmallLevel
    {
        get;
        set;
    }

    /// <summary>
    /// Created only by CleanUp, and FillOtherEquips and the lookups assume it exists.
    /// </summary>
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.ChatShowEquip>
    m_ShowEquipList;
    public List<GC_DispatchEventList.GC_SearchFriend_Ret.ChatShowEquip> ShowEquipList { get { return m_ShowEquipList; } }
    public bool IsOtherTips { get; set; }
    public UIItemCtrl ItemCtrl { get; set; }
    public CItem PopItem { get; set; }

    public string Name { get; set; }
    public int BlockPercent { get; set; }
    public int BlockIncPerent { get; set; }
    public int BlockDecPercent { get; set; }
    public int PenetrationPercent { get; set; }
    public long CombatPower { get; set; }

    public int ChangeJobLevel { get; set; }

    public int ActivityAvatarID { get; set; }

    public int NormalBattleHealing { get; set; }

    public int SkillDamageDelPercent { get; set; }


    public int DeCritical { get; set; }





    /// <summary>
    /// A negative cloth id is replaced by the DefaultModel of the occupation row for MenPai and
    /// stored back, so later reads skip the lookup; with no row, the negative id is returned.
    /// CleanUp sets 0, so the fallback applies only after a negative id has been assigned.
    /// </summary>
    public int ShowModel
    {
        get
        {
            //未取得快照时，使用职业默认模型
            if (ClothModelId < 0)
            {
                Tab_OccupationBase tab = DataInstance<Tab_OccupationBase>.Instance.GetDataById(MenPai);
                if (tab != null)
                {
                    ClothModelId = tab.DefaultModel;
                }
            }
            return ClothModelId;
        }
    }

    /// <summary>
    /// Same fallback for the weapon, using DefaultWeapon.
    /// </summary>
    public int ShowWeapon
    {
        get
        {
            //未取得快照时，使用职业默认武器
            if (WeaponModelId < 0)
            {
                Tab_OccupationBase tab = DataInstance<Tab_OccupationBase>.Instance.GetDataById(MenPai);
                if (tab != null)
                {
                    WeaponModelId = tab.DefaultWeapon;
                }
            }
            return WeaponModelId;
        }
    }



    //翅膀
    public int WingId { get; set; }
    public int Penetrate { get; set; }
    public int Tenacity { get; set; }
    public int DamageDec { get; set; }
    public int DamageInc { get; set; }
    public int ShanBiLv { get; set; }

    public int AttackRecoverHp { get; set; }
    public int SkillDamageIncPercent { get; set; }

    public int XuanMingAttack { get; set; }
    public int XuanMingDefence { get; set; }

    public int ChunYangAttack { get; set; }
    public int ChunYangDefence { get; set; }

    public int WuJiAttack { get; set; }
    public int WuJiDefence { get; set; }

    /// <summary>
    /// 佩饰Id
    /// </summary>
    public int HeadPeiShiId
    {
        get;
        set;
    }


    /// <summary>
    /// 重置查看他人数据
    /// </summary>
    public void CleanUp()
    {
        HpMax = 0;
        PAttack = 0;
        MAttack = 0;
        PMDefence = 0;
        Critical = 0;
        Hit = 0;
        Miss = 0;
        AttackSpeed = 0;
        MoveSpeed = 0;
        ElemAttack = 0;
        ElemDefence = 0;
        DamageIncPercent = 0;
        DamageIncPercent1 = 0;
        DamageIncPercent2 = 0;
        DamageIncPercent3 = 0;
        DamageIncPercent4 = 0;
        DamageIncPercent5 = 0;
        DamageIncPercent6 = 0;
        DamageIncPercent7 = 0;
        DamageIncPercent8 = 0;
        PMDamageDecPercent = 0;
        PMDamageDecPercent1 = 0;
        PMDamageDecPercent2 = 0;
        PMDamageDecPercent3 = 0;
        PMDamageDecPercent4 = 0;
        PMDamageDecPercent5 = 0;
        PMDamageDecPercent6 = 0;
        PMDamageDecPercent7 = 0;
        CritDamInc = 0;
        CritDamDec = 0;
        HuiXinHitRate = 0;
        HXDamageIncPercent = 0;
        MenPai = 0;
        Level = 0;
        ObjId = 0;
        Guid = 0;
        TeamId = 0;
        TeamMemberCount = 0;
        CurrentTitle = -1;
        AvatarColorChange = true;
        AvatarColorInfos = new List<GC_DispatchEventList.GC_SearchFriend_Ret.AvatarColorInfo>();
        GuildName = string.Empty;
        GuildPostition = -1;
        ClothModelId = 0;
        WeaponModelId = 0;

        m_ShowEquipList =
            new List<GC_DispatchEventList.GC_SearchFriend_Ret.ChatShowEquip>();
        IsOtherTips = false;
        ItemCtrl = null;
        PopItem = null;
        Name = string.Empty;
        ChangeJobLevel = 0;
        CombatPower = 0;
        m_ShowEquipList =
            new List<GC_DispatchEventList.GC_SearchFriend_Ret.ChatShowEquip>();
        PMAttack = 0;
        WingId = 0;
        Penetrate = 0;
        Tenacity = 0;
        DamageDec = 0;
        DamageInc = 0;
        ShanBiLv = 0;
        BlockPercent = 0;
        BlockIncPerent = 0;
        BlockDecPercent = 0;
        PenetrationPercent = 0;
        ActivityAvatarID = -1;
        NormalBattleHealing = 0;
        SkillDamageDelPercent = 0;
        DeCritical = 0;
        AttackRecoverHp = 0;
        SkillDamageIncPercent = 0;
        PartnerName = string.Empty;
        XuanMingAttack = 0;
        XuanMingDefence = 0;
        ChunYangAttack = 0;
        ChunYangDefence = 0;
        WuJiAttack = 0;
        WuJiDefence = 0;
        HeadPeiShiId = -1;
    }

    /// <summary>
    /// Replaces the list's contents with vList's items but keeps the same list object, so
    /// references obtained from ShowEquipList stay current.
    /// </summary>
    public void FillOtherEquips(List<GC_DispatchEventList.GC_SearchFriend_Ret.ChatShowEquip> vList)
    {
        if (m_ShowEquipList.Count != 0)
        {
            m_ShowEquipList.Clear();
        }
        m_ShowEquipList.AddRange(vList);
    }

    /// <summary>
    /// 根据道具Id取检视部位
    /// </summary>
    /// <param name="lGuid"></param>
    /// <returns></returns>
    public int GetComponentBuGuid(int lGuid)
    {
        // Linear search by item guid that returns the entry's Component, or -1 when no entry
        // matches.
        if (m_ShowEquipList != null && m_ShowEquipList.Count > 0)
        {
            for (int i = 0; i < m_ShowEquipList.Count; ++i)
            {
                GC_DispatchEventList.GC_SearchFriend_Ret.
                    ChatShowEquip tmp = m_ShowEquipList[i];
                if (tmp.Equip.ItemGuid == lGuid)
                {
                    return tmp.Component;
                }
            }
        }
        return -1;
    }
    /// <summary>
    /// 根据装备的检视部位取得道具信息
    /// </summary>
    public ShowItem GetShowItemByComponent(int nComonent)
    {
        // Wraps the first matching entry in a new ShowItem on each call, and returns null when
        // none matches.
        if (m_ShowEquipList != null && m_ShowEquipList.Count > 0)
        {
            for (int i = 0; i < m_ShowEquipList.Count; ++i)
            {
                GC_DispatchEventList.GC_SearchFriend_Ret.
                    ChatShowEquip tmp = m_ShowEquipList[i];
                if (tmp.Component == nComonent)
                {
                    return new ShowItem(tmp);
                }
            }
        }

        return null;
    }

    /// <summary>
    /// 获取对目标伤害
    /// </summary>
    /// <returns></returns>
    public int GetDamageIncPercent()
    {
        // Combines seven bonuses as the product of (1 + p/10000), minus 1, in ten-thousandths.
        // Example: 1000 and 1000 give 1.1 × 1.1 = 1.21, returned as 2100. Convert.ToInt32 rounds
        // the float to the nearest integer.
        return Convert.ToInt32((1f + DamageIncPercent / 10000f) * (1f + DamageIncPercent1 / 10000f) *
            (1f + DamageIncPercent2 / 10000f) * (1f + DamageIncPercent3 / 10000f) *
            (1f + DamageIncPercent4 / 10000f) * (1f + DamageIncPercent5 / 10000f) *
            (1f + DamageIncPercent6 / 10000f)*10000 - 10000f);
    }

    /// <summary>
    /// 被目标伤害
    /// </summary>
    /// <returns></returns>
    public int GetDamageUpPercent()
    {
        // Same product for indices 7 and 8: 500 and 500 give 1.05 × 1.05 = 1.1025, returned as
        // 1025.
        return Convert.ToInt32((1f + DamageIncPercent7/10000f) *
            (1f + DamageIncPercent8/10000f) * 10000f - 10000f);
    }



    /// <summary>
    /// 获可被目标减免伤害
    /// </summary>
    /// <returns></returns>
    public int GetPMDamageDownPercent()
    {
        // Reductions stack as 1 minus the product of (1 - p/10000): 2000 and 1000 give 0.8 × 0.9 =
        // 0.72, returned as 2800.
        float rate = 1f - PMDamageDecPercent6 / 10000f;
        rate = rate * (1f - PMDamageDecPercent7 / 10000f);
        rate = (10000 - rate * 10000);

        return Convert.ToInt32(rate);
    }



    /// <summary>
    /// 可减少目标物理攻击伤害
    /// </summary>
    /// <returns></returns>
    public int GetPMDamageDecPercent()
    {
        // Same stacking over indices 0 to 5: all zero gives 0, and any single value of 10000 gives
        // 10000.
        float rate = 1f - PMDamageDecPercent / 10000f;
        rate = rate * (1f - PMDamageDecPercent1 / 10000f);
        rate = rate * (1f - PMDamageDecPercent2 / 10000f);
        rate = rate * (1f - PMDamageDecPercent3 / 10000f);
        rate = rate * (1f - PMDamageDecPercent4 / 10000f);
        rate = rate * (1f - PMDamageDecPercent5 / 10000f);
        rate = (10000 - rate * 10000);

        return Convert.ToInt32(rate);
    }
}
