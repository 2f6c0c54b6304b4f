using System;
using Shark;

/// <summary>
/// The main player's attributes as the server sends them (GC_DetailAttribute and the level, exp
/// and base-attribute messages). Percent values are in ten-thousandths; the Get*Percent methods
/// combine several sources multiplicatively, as OtherPlayerData does for another player.
/// </summary>
public class RoleAttrData
{
    #region 基础
    public int Level
    {
        get;
        set;
    }
    public int MenPai
    {
        get;
        set;
    }
    public long CurHp
    {
        get;
        set;
    }
    public long MaxHP
    {
        get;
        set;
    }
    public long CurExp
    {
        get;
        set;
    }
    public int OffLineExp
    {
        get;
        set;
    }
    public long CombatValue
    {
        get;
        set;
    }
    public int CurAp
    {
        get;
        set;
    }
    public int MaxAp
    {
        get;
        set;
    }
    public int Warpath
    {
        get;
        set;
    }
    public int CurWarpath
    {
        get;
        set;
    }
    public int AutoPickUp
    {
        get;
        set;
    }
    #endregion

    #region 一级属性
    public int PAttack
    {
        get;
        set;
    }
    public int MAttack
    {
        get;
        set;
    }
    public int PMAttack
    {
        get;
        set;
    }
    public int PMDefence
    {
        get;
        set;
    }
    public int RealPMDefence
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
    public int Critical
    {
        get;
        set;
    }
    public int DeCritical
    {
        get;
        set;
    }
    public int Penetrate
    {
        get;
        set;
    }
    public int Tenacity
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
    public float AttackSpeed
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
    public int StarSoulAttack
    {
        get;
        set;
    }
    public int XuanMingAttack
    {
        get;
        set;
    }
    public int XuanMingDefence
    {
        get;
        set;
    }
    public int ChunYangAttack
    {
        get;
        set;
    }
    public int ChunYangDefence
    {
        get;
        set;
    }
    public int WuJiAttack
    {
        get;
        set;
    }
    public int WuJiDefence
    {
        get;
        set;
    }
    #endregion

    #region 基础值
    public int BaseMaxHp
    {
        get;
        set;
    }
    public int BasePMDefence
    {
        get;
        set;
    }
    public int BaseHit
    {
        get;
        set;
    }
    public int BaseMiss
    {
        get;
        set;
    }
    public float BaseMaxHpPercent
    {
        get;
        set;
    }
    public float BasePMAttackPercent
    {
        get;
        set;
    }
    #endregion

    #region 百分比 (万分比)
    public int HpMaxPercent
    {
        get;
        set;
    }
    public int PAttackPercent
    {
        get;
        set;
    }
    public int MAttackPercent
    {
        get;
        set;
    }
    public int PMAttackPercent
    {
        get;
        set;
    }
    public int PMDefencePercent
    {
        get;
        set;
    }
    public int NormalBattleHealing
    {
        get;
        set;
    }
    public int MissIncPercent
    {
        get;
        set;
    }
    public int MoneyDropPercent
    {
        get;
        set;
    }
    public int EquipDropPercent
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
    public int DamageInc
    {
        get;
        set;
    }
    public int DamageDec
    {
        get;
        set;
    }
    public int PMDefenceIncPercentByArmor
    {
        get;
        set;
    }
    public int HpMaxIncPercentByArmor
    {
        get;
        set;
    }
    public int PMAttackIncPercentByWeapon
    {
        get;
        set;
    }
    public int ShanBiLv
    {
        get;
        set;
    }
    public int BlockPercent
    {
        get;
        set;
    }
    public int BlockIncPercent
    {
        get;
        set;
    }
    public int BlockDecPercent
    {
        get;
        set;
    }
    public int PenetrationPercent
    {
        get;
        set;
    }
    public int SkillDamageIncPercent
    {
        get;
        set;
    }
    public int SkillDamageDelPercent
    {
        get;
        set;
    }
    public int PVPDamageIncPercent
    {
        get;
        set;
    }
    public int PVPDamageDecPercent
    {
        get;
        set;
    }
    public int BaoShiPMAttackIncPercent
    {
        get;
        set;
    }
    public int BaoShiHpMaxIncPercent
    {
        get;
        set;
    }
    public int AttackRecoverHp
    {
        get;
        set;
    }
    public int DecAddHpDecPercent
    {
        get;
        set;
    }
    public int ElemDamageIncPercent
    {
        get;
        set;
    }
    public int ElemDamageDecPercent
    {
        get;
        set;
    }
    #endregion

    #region 伤害与治疗加成 (万分比, 各项连乘)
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
    public int DamageIncPercent9
    {
        get;
        set;
    }
    public int DamageIncPercent10
    {
        get;
        set;
    }
    public int DamageIncPercent11
    {
        get;
        set;
    }
    public int DamageIncPercent12
    {
        get;
        set;
    }
    public int DamageIncPercent13
    {
        get;
        set;
    }
    public int DamageIncPercent14
    {
        get;
        set;
    }
    public int DamageIncPercent15
    {
        get;
        set;
    }
    public int DamageIncPercent16
    {
        get;
        set;
    }
    public int DamageIncPercent17
    {
        get;
        set;
    }
    public int DamageIncPercent18
    {
        get;
        set;
    }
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
    public int PMDamageDecPercent8
    {
        get;
        set;
    }
    public int PMDamageDecPercent9
    {
        get;
        set;
    }
    public int PMDamageDecPercent10
    {
        get;
        set;
    }
    public int PMDamageDecPercent11
    {
        get;
        set;
    }
    public int PMDamageDecPercent12
    {
        get;
        set;
    }
    public int PMDamageDecPercent13
    {
        get;
        set;
    }
    public int PMDamageDecPercent14
    {
        get;
        set;
    }
    public int PMDamageDecPercent15
    {
        get;
        set;
    }
    public int PMDamageDecPercent16
    {
        get;
        set;
    }
    public int PMDamageDecPercent17
    {
        get;
        set;
    }
    public int PMDamageDecPercent18
    {
        get;
        set;
    }
    public int HealingIncPercent1
    {
        get;
        set;
    }
    public int HealingIncPercent2
    {
        get;
        set;
    }
    public int HealingIncPercent3
    {
        get;
        set;
    }
    public int HealingIncPercent4
    {
        get;
        set;
    }
    public int HealingIncPercent5
    {
        get;
        set;
    }
    public int HealingDecPercent1
    {
        get;
        set;
    }
    public int HealingDecPercent2
    {
        get;
        set;
    }
    public int HealingDecPercent3
    {
        get;
        set;
    }
    public int HealingDecPercent4
    {
        get;
        set;
    }
    public int HealingDecPercent5
    {
        get;
        set;
    }
    #endregion

    /// <summary>
    /// Exp needed for the current level, from the level table; -1 at the top of the level range
    /// (or when the table has no row for the level).
    /// </summary>
    public long MaxExp
    {
        get
        {
            Tab_LevelExp levelData = DataInstance<Tab_LevelExp>.Instance.GetDataById((int)E_ExpType.Character * 10000 + Level);
            if (levelData == null || levelData.Exp < 0)
            {
                return -1;
            }
            return levelData.Exp;
        }
    }

    public void CleanUp()
    {
        Level = 0;
        MenPai = 0;
        CurHp = 0;
        MaxHP = 0;
        CurExp = 0;
        OffLineExp = 0;
        CombatValue = 0;
        CurAp = 0;
        MaxAp = 0;
        Warpath = 0;
        CurWarpath = 0;
        AutoPickUp = 0;
        PAttack = 0;
        MAttack = 0;
        PMAttack = 0;
        PMDefence = 0;
        RealPMDefence = 0;
        Hit = 0;
        Miss = 0;
        Critical = 0;
        DeCritical = 0;
        Penetrate = 0;
        Tenacity = 0;
        CritDamInc = 0;
        CritDamDec = 0;
        AttackSpeed = 0f;
        ElemAttack = 0;
        ElemDefence = 0;
        StarSoulAttack = 0;
        XuanMingAttack = 0;
        XuanMingDefence = 0;
        ChunYangAttack = 0;
        ChunYangDefence = 0;
        WuJiAttack = 0;
        WuJiDefence = 0;
        BaseMaxHp = 0;
        BasePMDefence = 0;
        BaseHit = 0;
        BaseMiss = 0;
        BaseMaxHpPercent = 0f;
        BasePMAttackPercent = 0f;
        HpMaxPercent = 0;
        PAttackPercent = 0;
        MAttackPercent = 0;
        PMAttackPercent = 0;
        PMDefencePercent = 0;
        NormalBattleHealing = 0;
        MissIncPercent = 0;
        MoneyDropPercent = 0;
        EquipDropPercent = 0;
        HuiXinHitRate = 0;
        HXDamageIncPercent = 0;
        DamageInc = 0;
        DamageDec = 0;
        PMDefenceIncPercentByArmor = 0;
        HpMaxIncPercentByArmor = 0;
        PMAttackIncPercentByWeapon = 0;
        ShanBiLv = 0;
        BlockPercent = 0;
        BlockIncPercent = 0;
        BlockDecPercent = 0;
        PenetrationPercent = 0;
        SkillDamageIncPercent = 0;
        SkillDamageDelPercent = 0;
        PVPDamageIncPercent = 0;
        PVPDamageDecPercent = 0;
        BaoShiPMAttackIncPercent = 0;
        BaoShiHpMaxIncPercent = 0;
        AttackRecoverHp = 0;
        DecAddHpDecPercent = 0;
        ElemDamageIncPercent = 0;
        ElemDamageDecPercent = 0;
        DamageIncPercent = 0;
        DamageIncPercent1 = 0;
        DamageIncPercent2 = 0;
        DamageIncPercent3 = 0;
        DamageIncPercent4 = 0;
        DamageIncPercent5 = 0;
        DamageIncPercent6 = 0;
        DamageIncPercent7 = 0;
        DamageIncPercent8 = 0;
        DamageIncPercent9 = 0;
        DamageIncPercent10 = 0;
        DamageIncPercent11 = 0;
        DamageIncPercent12 = 0;
        DamageIncPercent13 = 0;
        DamageIncPercent14 = 0;
        DamageIncPercent15 = 0;
        DamageIncPercent16 = 0;
        DamageIncPercent17 = 0;
        DamageIncPercent18 = 0;
        PMDamageDecPercent = 0;
        PMDamageDecPercent1 = 0;
        PMDamageDecPercent2 = 0;
        PMDamageDecPercent3 = 0;
        PMDamageDecPercent4 = 0;
        PMDamageDecPercent5 = 0;
        PMDamageDecPercent6 = 0;
        PMDamageDecPercent7 = 0;
        PMDamageDecPercent8 = 0;
        PMDamageDecPercent9 = 0;
        PMDamageDecPercent10 = 0;
        PMDamageDecPercent11 = 0;
        PMDamageDecPercent12 = 0;
        PMDamageDecPercent13 = 0;
        PMDamageDecPercent14 = 0;
        PMDamageDecPercent15 = 0;
        PMDamageDecPercent16 = 0;
        PMDamageDecPercent17 = 0;
        PMDamageDecPercent18 = 0;
        HealingIncPercent1 = 0;
        HealingIncPercent2 = 0;
        HealingIncPercent3 = 0;
        HealingIncPercent4 = 0;
        HealingIncPercent5 = 0;
        HealingDecPercent1 = 0;
        HealingDecPercent2 = 0;
        HealingDecPercent3 = 0;
        HealingDecPercent4 = 0;
        HealingDecPercent5 = 0;
    }

    /// <summary>
    /// 对目标伤害加成
    /// </summary>
    public int GetDamageIncPercent()
    {
        float rate = 1f;
        rate = rate * (1f + DamageIncPercent / 10000f);
        rate = rate * (1f + DamageIncPercent1 / 10000f);
        rate = rate * (1f + DamageIncPercent2 / 10000f);
        rate = rate * (1f + DamageIncPercent3 / 10000f);
        rate = rate * (1f + DamageIncPercent4 / 10000f);
        rate = rate * (1f + DamageIncPercent5 / 10000f);
        rate = rate * (1f + DamageIncPercent6 / 10000f);
        rate = rate * (1f + DamageIncPercent9 / 10000f);
        rate = rate * (1f + DamageIncPercent10 / 10000f);
        rate = rate * (1f + DamageIncPercent11 / 10000f);
        rate = rate * (1f + DamageIncPercent12 / 10000f);
        rate = rate * (1f + DamageIncPercent13 / 10000f);
        return Convert.ToInt32(rate * 10000f - 10000f);
    }

    /// <summary>
    /// 受到目标伤害加成
    /// </summary>
    public int GetDamageUpPercent()
    {
        float rate = 1f;
        rate = rate * (1f + DamageIncPercent7 / 10000f);
        rate = rate * (1f + DamageIncPercent8 / 10000f);
        rate = rate * (1f + DamageIncPercent14 / 10000f);
        rate = rate * (1f + DamageIncPercent15 / 10000f);
        rate = rate * (1f + DamageIncPercent16 / 10000f);
        rate = rate * (1f + DamageIncPercent17 / 10000f);
        rate = rate * (1f + DamageIncPercent18 / 10000f);
        return Convert.ToInt32(rate * 10000f - 10000f);
    }

    /// <summary>
    /// 减少目标物理攻击伤害
    /// </summary>
    public int GetPMDamageDecPercent()
    {
        float rate = 1f;
        rate = rate * (1f - PMDamageDecPercent / 10000f);
        rate = rate * (1f - PMDamageDecPercent1 / 10000f);
        rate = rate * (1f - PMDamageDecPercent2 / 10000f);
        rate = rate * (1f - PMDamageDecPercent3 / 10000f);
        rate = rate * (1f - PMDamageDecPercent4 / 10000f);
        rate = rate * (1f - PMDamageDecPercent8 / 10000f);
        rate = rate * (1f - PMDamageDecPercent9 / 10000f);
        rate = rate * (1f - PMDamageDecPercent10 / 10000f);
        rate = rate * (1f - PMDamageDecPercent11 / 10000f);
        rate = rate * (1f - PMDamageDecPercent12 / 10000f);
        return Convert.ToInt32(10000f - rate * 10000f);
    }

    /// <summary>
    /// 可被目标减免伤害
    /// </summary>
    public int GetPMDamageDownPercent()
    {
        float rate = 1f;
        rate = rate * (1f - PMDamageDecPercent5 / 10000f);
        rate = rate * (1f - PMDamageDecPercent6 / 10000f);
        rate = rate * (1f - PMDamageDecPercent7 / 10000f);
        rate = rate * (1f - PMDamageDecPercent13 / 10000f);
        rate = rate * (1f - PMDamageDecPercent14 / 10000f);
        rate = rate * (1f - PMDamageDecPercent15 / 10000f);
        rate = rate * (1f - PMDamageDecPercent16 / 10000f);
        rate = rate * (1f - PMDamageDecPercent17 / 10000f);
        rate = rate * (1f - PMDamageDecPercent18 / 10000f);
        return Convert.ToInt32(10000f - rate * 10000f);
    }

    /// <summary>
    /// 治疗加成
    /// </summary>
    public int GetHealingUpPercent()
    {
        float rate = 1f;
        rate = rate * (1f + HealingIncPercent1 / 10000f);
        rate = rate * (1f + HealingIncPercent2 / 10000f);
        rate = rate * (1f + HealingIncPercent3 / 10000f);
        rate = rate * (1f + HealingIncPercent4 / 10000f);
        rate = rate * (1f + HealingIncPercent5 / 10000f);
        return Convert.ToInt32(rate * 10000f - 10000f);
    }

    /// <summary>
    /// 治疗减免
    /// </summary>
    public int GetHealingDownPercent()
    {
        float rate = 1f;
        rate = rate * (1f - HealingDecPercent1 / 10000f);
        rate = rate * (1f - HealingDecPercent2 / 10000f);
        rate = rate * (1f - HealingDecPercent3 / 10000f);
        rate = rate * (1f - HealingDecPercent4 / 10000f);
        rate = rate * (1f - HealingDecPercent5 / 10000f);
        return Convert.ToInt32(10000f - rate * 10000f);
    }
}
