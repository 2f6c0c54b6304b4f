/*
 * Fills the shared OtherPlayerData record from a ladder detail-attribute message and then opens
 * the other-player window. The record is cleaned first, and then each optional field is copied
 * only when its matching Specified flag is set. The window therefore shows this message's values
 * plus whatever CleanUp leaves for the rest. Two members break the flag pattern: the avatar color
 * list is always copied, and the equip list goes to FillOtherEquips only when it is non-empty.
 * Each message of this type starts again from CleanUp before writing.
 */
namespace Shark
{
    using static Shark.GC_DispatchEventList;
    using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;
    using Lidgren.Network;

    public class GC_DetailAttribute_Ladder_Haneler
    {
        /// <summary>
        /// Takes the message as object, as every handler here does. The as-cast yields null for any
        /// other message type, and the handler then returns without touching OtherPlayerData or
        /// showing any UI.
        /// </summary>
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DetailAttribute_Ladder propMsg = msg as GC_DetailAttribute_Ladder;
            if (propMsg == null)
            {
                return;
            }
            //clean 
            GameManager.gameManager.OtherPlayerData.CleanUp();

            //update data
            if (propMsg.HpMaxSpecified)
            {
                GameManager.gameManager.OtherPlayerData.HpMax = propMsg.HpMax;
            }
            if (propMsg.PAttackSpecified)
            {
                GameManager.gameManager.OtherPlayerData.PAttack = propMsg.PAttack;
            }
            if (propMsg.MAttackSpecified)
            {
                GameManager.gameManager.OtherPlayerData.MAttack = propMsg.MAttack;
            }
            if (propMsg.PMDefenceSpecified)
            {
                GameManager.gameManager.OtherPlayerData.PMDefence = propMsg.PMDefence;
            }
            if (propMsg.CriticalSpecified)
            {
                GameManager.gameManager.OtherPlayerData.Critical = propMsg.Critical;
            }
            if (propMsg.HitSpecified)
            {
                GameManager.gameManager.OtherPlayerData.Hit = propMsg.Hit;
            }
            if (propMsg.MissSpecified)
            {
                GameManager.gameManager.OtherPlayerData.Miss = propMsg.Miss;
            }
            if (propMsg.AttackSpeedSpecified)
            {
                GameManager.gameManager.OtherPlayerData.AttackSpeed = propMsg.AttackSpeed;
            }
            if (propMsg.MoveSpeedSpecified)
            {
                GameManager.gameManager.OtherPlayerData.MoveSpeed = propMsg.MoveSpeed;
            }
            if (propMsg.ElemAttackSpecified)
            {
                GameManager.gameManager.OtherPlayerData.ElemAttack = propMsg.ElemAttack;
            }
            if (propMsg.ElemDefenceSpecified)
            {
                GameManager.gameManager.OtherPlayerData.ElemDefence = propMsg.ElemDefence;
            }
            if (propMsg.DamageIncPercentSpecified)
            {
                GameManager.gameManager.OtherPlayerData.DamageIncPercent = propMsg.DamageIncPercent;
            }
            if (propMsg.PMDamageDecPercentSpecified)
            {
                GameManager.gameManager.OtherPlayerData.PMDamageDecPercent = propMsg.PMDamageDecPercent;
            }
            if (propMsg.CritDamIncSpecified)
            {
                GameManager.gameManager.OtherPlayerData.CritDamInc = propMsg.CritDamInc;
            }
            if (propMsg.CritDamDecSpecified)
            {
                GameManager.gameManager.OtherPlayerData.CritDamDec = propMsg.CritDamDec;
            }
            if (propMsg.HuiXinHitRateSpecified)
            {
                GameManager.gameManager.OtherPlayerData.HuiXinHitRate = propMsg.HuiXinHitRate;
            }
            if (propMsg.HXDamageIncPercentSpecified)
            {
                GameManager.gameManager.OtherPlayerData.HXDamageIncPercent = propMsg.HXDamageIncPercent;
            }
            if (propMsg.MenPaiSpecified)
            {
                GameManager.gameManager.OtherPlayerData.MenPai = propMsg.MenPai;
            }
            if (propMsg.UserNameSpecified)
            {
                // The message's UserName lands in the record's Name member, so a search for
                // UserName on the record will not find it.
                GameManager.gameManager.OtherPlayerData.Name = propMsg.UserName;
            }

            if (propMsg.LevelSpecified)
            {
                GameManager.gameManager.OtherPlayerData.Level = propMsg.Level;
            }
            if (propMsg.ObjIdSpecified)
            {
                // ObjId and Guid are copied like any other field, so a message without them leaves
                // the ids at their post-CleanUp values.
                GameManager.gameManager.OtherPlayerData.ObjId = propMsg.ObjId;
            }
            if (propMsg.GuidSpecified)
            {
                GameManager.gameManager.OtherPlayerData.Guid = propMsg.Guid;
            }
            if (propMsg.TeamIdSpecified)
            {
                GameManager.gameManager.OtherPlayerData.TeamId = propMsg.TeamId;
            }
            if (propMsg.TeamMemberCountSpecified)
            {
                GameManager.gameManager.OtherPlayerData.TeamMemberCount = propMsg.TeamMemberCount;
            }
            if (propMsg.CurrentTitleSpecified)
            {
                GameManager.gameManager.OtherPlayerData.CurrentTitle = propMsg.CurrentTitle;
            }
            if (propMsg.AvatarColorChangeSpecified)
            {
                GameManager.gameManager.OtherPlayerData.AvatarColorChange = propMsg.AvatarColorChange;
            }
            // AvatarColorInfos is assigned with no Specified check, so each call replaces it with
            // whatever the message's AvatarColorInfo holds. AvatarColorChange just above is still
            // flag-guarded.
            GameManager.gameManager.OtherPlayerData.AvatarColorInfos = propMsg.AvatarColorInfo;
            if (propMsg.GuildNameSpecified)
            {
                GameManager.gameManager.OtherPlayerData.GuildName = propMsg.GuildName;
            }
            if (propMsg.GuildPositionSpecified)
            {
                // The message's GuildPosition is stored in the record member spelled
                // GuildPostition; keep that spelling when reading it elsewhere.
                GameManager.gameManager.OtherPlayerData.GuildPostition = propMsg.GuildPosition;
            }


            // The model ids are copied individually. A message may update the cloth model and
            // leave the weapon model at its cleaned value.
            if (propMsg.ClothModelIdSpecified)
            {
                GameManager.gameManager.OtherPlayerData.ClothModelId = propMsg.ClothModelId;
            }
            if (propMsg.WeaponModelIdSpecified)
            {
                GameManager.gameManager.OtherPlayerData.WeaponModelId = propMsg.WeaponModelId;
            }

            // BigLevel, SmallLevel and ChangeJobLevel are stored as separate members beside Level;
            // none is derived from another here.
            if (propMsg.BigLevelSpecified)
            {
                GameManager.gameManager.OtherPlayerData.BigLevel = propMsg.BigLevel;
            }
            if (propMsg.SmallLevelSpecified)
            {
                GameManager.gameManager.OtherPlayerData.SmallLevel = propMsg.SmallLevel;
            }
            if (propMsg.ChangeJobLevelSpecified)
            {
                GameManager.gameManager.OtherPlayerData.ChangeJobLevel = propMsg.ChangeJobLevel;
            }
            if (propMsg.CombatPowerSpecified)
            {
                GameManager.gameManager.OtherPlayerData.CombatPower = propMsg.CombatPower;
            }

            // The equip list has no Specified flag, so its presence is judged by content. A null
            // or empty list skips FillOtherEquips and leaves the equip state as CleanUp left it. A
            // list with at least one entry is handed over whole.
            if (propMsg.OtherEquipList != null && propMsg.OtherEquipList.Count > 0)
            {
                GameManager.gameManager.OtherPlayerData.FillOtherEquips(propMsg.OtherEquipList);
            }

            if (propMsg.PMAttackSpecified)
            {
                GameManager.gameManager.OtherPlayerData.PMAttack = propMsg.PMAttack;
            }
            if (propMsg.WingIdSpecified)
            {
                GameManager.gameManager.OtherPlayerData.WingId = propMsg.WingId;
            }
            if (propMsg.PenetrateSpecified)
            {
                GameManager.gameManager.OtherPlayerData.Penetrate = propMsg.Penetrate;
            }
            if (propMsg.TenacitySpecified)
            {
                GameManager.gameManager.OtherPlayerData.Tenacity = propMsg.Tenacity;
            }
            if (propMsg.DamageDecSpecified)
            {
                GameManager.gameManager.OtherPlayerData.DamageDec = propMsg.DamageDec;
            }
            if (propMsg.DamageIncSpecified)
            {
                GameManager.gameManager.OtherPlayerData.DamageInc = propMsg.DamageInc;
            }
            if (propMsg.ShanBiLvSpecified)
            {
                GameManager.gameManager.OtherPlayerData.ShanBiLv = propMsg.ShanBiLv;
            }
            // The damage bonus percentages arrive as eight numbered fields, DamageIncPercent1 to
            // DamageIncPercent8. Each has its own flag and is copied independently of the
            // unnumbered DamageIncPercent earlier, so a message can carry any subset of them.
            if (propMsg.DamageIncPercent1Specified)
            {
                GameManager.gameManager.OtherPlayerData.DamageIncPercent1 = propMsg.DamageIncPercent1;
            }
            if (propMsg.DamageIncPercent2Specified)
            {
                GameManager.gameManager.OtherPlayerData.DamageIncPercent2 = propMsg.DamageIncPercent2;
            }
            if (propMsg.DamageIncPercent3Specified)
            {
                GameManager.gameManager.OtherPlayerData.DamageIncPercent3 = propMsg.DamageIncPercent3;
            }
            if (propMsg.DamageIncPercent4Specified)
            {
                GameManager.gameManager.OtherPlayerData.DamageIncPercent4 = propMsg.DamageIncPercent4;
            }
            if (propMsg.DamageIncPercent5Specified)
            {
                GameManager.gameManager.OtherPlayerData.DamageIncPercent5 = propMsg.DamageIncPercent5;
            }
            if (propMsg.DamageIncPercent6Specified)
            {
                GameManager.gameManager.OtherPlayerData.DamageIncPercent6 = propMsg.DamageIncPercent6;
            }
            if (propMsg.DamageIncPercent7Specified)
            {
                GameManager.gameManager.OtherPlayerData.DamageIncPercent7 = propMsg.DamageIncPercent7;
            }
            if (propMsg.DamageIncPercent8Specified)
            {
                GameManager.gameManager.OtherPlayerData.DamageIncPercent8 = propMsg.DamageIncPercent8;
            }
            // In the same way, seven numbered PMDamageDecPercent fields, 1 through 7, sit beside
            // the unnumbered PMDamageDecPercent copied earlier; there is no eighth here.
            if (propMsg.PMDamageDecPercent1Specified)
            {
                GameManager.gameManager.OtherPlayerData.PMDamageDecPercent1 = propMsg.PMDamageDecPercent1;
            }
            if (propMsg.PMDamageDecPercent2Specified)
            {
                GameManager.gameManager.OtherPlayerData.PMDamageDecPercent2 = propMsg.PMDamageDecPercent2;
            }
            if (propMsg.PMDamageDecPercent3Specified)
            {
                GameManager.gameManager.OtherPlayerData.PMDamageDecPercent3 = propMsg.PMDamageDecPercent3;
            }
            if (propMsg.PMDamageDecPercent4Specified)
            {
                GameManager.gameManager.OtherPlayerData.PMDamageDecPercent4 = propMsg.PMDamageDecPercent4;
            }
            if (propMsg.PMDamageDecPercent5Specified)
            {
                GameManager.gameManager.OtherPlayerData.PMDamageDecPercent5 = propMsg.PMDamageDecPercent5;
            }
            if (propMsg.PMDamageDecPercent6Specified)
            {
                GameManager.gameManager.OtherPlayerData.PMDamageDecPercent6 = propMsg.PMDamageDecPercent6;
            }
            if (propMsg.PMDamageDecPercent7Specified)
            {
                GameManager.gameManager.OtherPlayerData.PMDamageDecPercent7 = propMsg.PMDamageDecPercent7;
            }
            if (propMsg.BlockPercentSpecified)
            {
                GameManager.gameManager.OtherPlayerData.BlockPercent = propMsg.BlockPercent;
            }
            // BlockIncPerent is the member name on both the message and the record, spelled the
            // same on both sides.
            if (propMsg.BlockIncPerentSpecified)
            {
                GameManager.gameManager.OtherPlayerData.BlockIncPerent = propMsg.BlockIncPerent;
            }
            if (propMsg.BlockDecPercentSpecified)
            {
                GameManager.gameManager.OtherPlayerData.BlockDecPercent = propMsg.BlockDecPercent;
            }
            if (propMsg.PenetrationPercentSpecified)
            {
                GameManager.gameManager.OtherPlayerData.PenetrationPercent = propMsg.PenetrationPercent;
            }
            if (propMsg.NormalBattleHealingSpecified)
            {
                GameManager.gameManager.OtherPlayerData.NormalBattleHealing = propMsg.NormalBattleHealing;
            }
            if (propMsg.SkillDamageDelPercentSpecified)
            {
                GameManager.gameManager.OtherPlayerData.SkillDamageDelPercent = propMsg.SkillDamageDelPercent;
            }
            if (propMsg.DeCriticalSpecified)
            {
                GameManager.gameManager.OtherPlayerData.DeCritical = propMsg.DeCritical;
            }
            if (propMsg.SkillDamageIncPercentSpecified)
            {
                GameManager.gameManager.OtherPlayerData.SkillDamageIncPercent = propMsg.SkillDamageIncPercent;
            }
            if (propMsg.AttackRecoverHpSpecified)
            {
                GameManager.gameManager.OtherPlayerData.AttackRecoverHp = propMsg.AttackRecoverHp;
            }

            // PartnerName follows the same flag rule, so an omitted name stays as CleanUp left it.
            if (propMsg.PartnerNameSpecified)
            {
                GameManager.gameManager.OtherPlayerData.PartnerName = propMsg.PartnerName;
            }

            // The six attack and defence members that follow are paired by prefix and copied one
            // by one, and each member of a pair has its own flag.
            if (propMsg.XuanMingAttackSpecified)
            {
                GameManager.gameManager.OtherPlayerData.XuanMingAttack = propMsg.XuanMingAttack;
            }
            if (propMsg.XuanMingDefenceSpecified)
            {
                GameManager.gameManager.OtherPlayerData.XuanMingDefence = propMsg.XuanMingDefence;
            }
            if (propMsg.ChunYangAttackSpecified)
            {
                GameManager.gameManager.OtherPlayerData.ChunYangAttack = propMsg.ChunYangAttack;
            }
            if (propMsg.ChunYangDefenceSpecified)
            {
                GameManager.gameManager.OtherPlayerData.ChunYangDefence = propMsg.ChunYangDefence;
            }
            if (propMsg.WuJiAttackSpecified)
            {
                GameManager.gameManager.OtherPlayerData.WuJiAttack = propMsg.WuJiAttack;
            }
            if (propMsg.WuJiDefenceSpecified)
            {
                GameManager.gameManager.OtherPlayerData.WuJiDefence = propMsg.WuJiDefence;
            }
            if (propMsg.HeadPeiShiIdSpecified)
            {
                GameManager.gameManager.OtherPlayerData.HeadPeiShiId = propMsg.HeadPeiShiId;
            }

            // Opening the window comes last so that it reads a fully populated record. The window
            // opens on every valid message, even one with no flag set; in that case it shows only
            // CleanUp's state and the avatar color list.
            UIManager.ShowUI(UIInfo.Otherplayer, null);
        }
    }
}
