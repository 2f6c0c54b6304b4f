/*
 * Holds the main player's attributes as plain auto-properties that all start at zero and are set
 * from server data. MaxExp reads the exp needed for the current level from the level table. The
 * six Get methods each combine a fixed group of the numbered ten-thousandth bonuses into one
 * ten-thousandth figure. They multiply the factors instead of adding them, so stacked bonuses
 * compound. Every numbered damage, reduction and healing field feeds exactly one of those methods.
 * Moving a field to another group therefore means editing two methods.
 */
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
    /// <summary>
    /// All values in this region are ten-thousandths, so 10000 means 100% and 250 means 2.5%.
    /// </summary>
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
    /// <summary>
    /// The numbered fields 0–6 and 9–13 feed GetDamageIncPercent, while 7, 8 and 14–18 feed
    /// GetDamageUpPercent.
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
    /// <summary>
    /// The numbered fields 0–4 and 8–12 feed GetPMDamageDecPercent, while 5–7 and 13–18 feed
    /// GetPMDamageDownPercent.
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
    /// <summary>
    /// The five healing increase fields feed GetHealingUpPercent, and the five decrease fields feed
    /// GetHealingDownPercent.
    /// </summary>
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
            // The key packs the exp type and level into one id as type × 10000 + level, so levels
            // must stay below 10000 or they would reach the rows of the next exp type.
            Tab_LevelExp levelData = DataInstance<Tab_LevelExp>.Instance.GetDataById((int)E_ExpType.Character * 10000 + Level);
            // A missing row and a negative Exp both give -1, so callers must treat -1 as "no next
            // level" rather than as an exp amount.
            if (levelData == null || levelData.Exp < 0)
            {
                return -1;
            }
            return levelData.Exp;
        }
    }

    /// <summary>
    /// Every value starts at 0, and PlayerData clears the attributes by making a new RoleAttrData,
    /// so there is nothing to reset.
    /// </summary>
    public void CleanUp()
    {
    }

    /// <summary>
    /// 对目标伤害加成
    /// </summary>
    public int GetDamageIncPercent()
    {
        // Each bonus becomes a factor (1 + value/10000) and the factors multiply. For example,
        // 1000 and 2000 give 1.1 × 1.2 = 1.32, so the result is 3200 rather than the additive
        // 3000. With every field at 0 the result is 0.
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
        // Convert.ToInt32 rounds to the nearest integer instead of truncating, so float error such
        // as 3199.998 still comes out as 3200.
        return Convert.ToInt32(rate * 10000f - 10000f);
    }

    /// <summary>
    /// 受到目标伤害加成
    /// </summary>
    public int GetDamageUpPercent()
    {
        // This uses the same compounding as GetDamageIncPercent, over the fields 7, 8 and 14–18
        // only. For example, 500 and 500 give 1.05 × 1.05 = 1.1025, which returns 1025.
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
        // Reductions multiply the share of damage that is left. For example, 2000 and 3000 leave
        // 0.8 × 0.7 = 0.56, so the result is 10000 − 5600 = 4400, not 5000. Any single field at
        // 10000 makes the product 0 and the result 10000, whatever the other fields hold.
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
        // This compounds reductions the same way as GetPMDamageDecPercent, over the fields 5–7 and
        // 13–18. All zeros return 0.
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
        // The five healing bonuses compound. For example, 1000 in two fields gives 1.1 × 1.1 =
        // 1.21, which returns 2100.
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
        // The healing cuts compound on the remaining share. For example, 5000 and 5000 leave 0.25,
        // which returns 7500 rather than 10000.
        float rate = 1f;
        rate = rate * (1f - HealingDecPercent1 / 10000f);
        rate = rate * (1f - HealingDecPercent2 / 10000f);
        rate = rate * (1f - HealingDecPercent3 / 10000f);
        rate = rate * (1f - HealingDecPercent4 / 10000f);
        rate = rate * (1f - HealingDecPercent5 / 10000f);
        return Convert.ToInt32(10000f - rate * 10000f);
    }
}
