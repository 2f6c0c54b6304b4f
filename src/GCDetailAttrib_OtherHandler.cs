/*
 * Handles the server message that carries another player's detailed attributes. It casts the
 * incoming object, resets the shared OtherPlayerData held by GameManager, and copies in every
 * field the message marks as specified. It then picks one of three UI paths from the request
 * flags: a team-apply panel plus event, a team panel for a guild request, or the player detail
 * window. In the last case OpenUIOnCall_PlayerDetail runs as the ShowUI callback and gets the
 * message through its parameter array. The whole flow is one synchronous pass, so by the time any
 * UI path runs, OtherPlayerData already holds this message's values.
 */
using UnityEngine;
using Lidgren.Network;
using ManagerDef;

/// <summary>
/// Holds no state of its own; its static Execute uses the (msg, conn) signature shared by the other
/// handlers, and conn is never read.
/// </summary>
public class GCDetailAttrib_OtherHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
		// A null message or one of any other type makes the as-cast yield null, which the check
		// below turns into an early exit.
		Shark.GC_DispatchEventList.GC_DetailAttribute_Other Msg = msg as Shark.GC_DispatchEventList.GC_DetailAttribute_Other;

		// The exit happens before CleanUp, so a rejected message leaves the previously viewed
		// player's data fully intact.
		if (Msg == null)
        {
           return;
        }

        {
            // The reset comes before any copy so that a field this message leaves unspecified does
            // not keep the value of the player viewed earlier; every Specified check below relies
            // on this order.
            GameManager.gameManager.OtherPlayerData.CleanUp();
        }


		// Each XxxSpecified flag says whether the field was present in the message. Only present
		// fields are copied, so an absent field keeps whatever CleanUp left rather than the
		// message property's default.
		if (Msg.HpMaxSpecified == true)
            GameManager.gameManager.OtherPlayerData.HpMax = Msg.HpMax;

		if (Msg.PAttackSpecified == true)
            GameManager.gameManager.OtherPlayerData.PAttack = Msg.PAttack;

		if (Msg.MAttackSpecified == true)
            GameManager.gameManager.OtherPlayerData.MAttack = Msg.MAttack;

		if (Msg.PMDefenceSpecified == true)
            GameManager.gameManager.OtherPlayerData.PMDefence = Msg.PMDefence;

		if (Msg.CriticalSpecified == true)
            GameManager.gameManager.OtherPlayerData.Critical = Msg.Critical;

		if (Msg.HitSpecified == true)
            GameManager.gameManager.OtherPlayerData.Hit = Msg.Hit;

		if (Msg.MissSpecified == true)
            GameManager.gameManager.OtherPlayerData.Miss = Msg.Miss;

		if (Msg.AttackSpeedSpecified == true)
            GameManager.gameManager.OtherPlayerData.AttackSpeed = Msg.AttackSpeed;

		if (Msg.MoveSpeedSpecified == true)
            GameManager.gameManager.OtherPlayerData.MoveSpeed = Msg.MoveSpeed;

		if (Msg.ElemAttackSpecified == true)
            GameManager.gameManager.OtherPlayerData.ElemAttack = Msg.ElemAttack;

		if (Msg.ElemDefenceSpecified == true)
            GameManager.gameManager.OtherPlayerData.ElemDefence = Msg.ElemDefence;

		if (Msg.DamageIncPercentSpecified == true)
            GameManager.gameManager.OtherPlayerData.DamageIncPercent = Msg.DamageIncPercent;

		if (Msg.PMDamageDecPercentSpecified == true)
            GameManager.gameManager.OtherPlayerData.PMDamageDecPercent = Msg.PMDamageDecPercent;

		if (Msg.CritDamIncSpecified == true)
            GameManager.gameManager.OtherPlayerData.CritDamInc = Msg.CritDamInc;

		if (Msg.CritDamDecSpecified == true)
            GameManager.gameManager.OtherPlayerData.CritDamDec = Msg.CritDamDec;

		if (Msg.HuiXinHitRateSpecified == true)
            GameManager.gameManager.OtherPlayerData.HuiXinHitRate = Msg.HuiXinHitRate;

		if (Msg.HXDamageIncPercentSpecified == true)
            GameManager.gameManager.OtherPlayerData.HXDamageIncPercent = Msg.HXDamageIncPercent;

		if (Msg.MenPaiSpecified == true)
            GameManager.gameManager.OtherPlayerData.MenPai = Msg.MenPai;

		// The message's UserName lands in the Name property, which the team-apply event further
		// down reads back.
		if (Msg.UserNameSpecified == true)
            GameManager.gameManager.OtherPlayerData.Name = Msg.UserName;

		if (Msg.LevelSpecified == true)
            GameManager.gameManager.OtherPlayerData.Level = Msg.Level;

		if (Msg.ObjIdSpecified == true)
            GameManager.gameManager.OtherPlayerData.ObjId = Msg.ObjId;

		if (Msg.GuidSpecified == true)
            GameManager.gameManager.OtherPlayerData.Guid = Msg.Guid;

		if (Msg.TeamIdSpecified == true)
            GameManager.gameManager.OtherPlayerData.TeamId = Msg.TeamId;

		if (Msg.TeamMemberCountSpecified == true)
            GameManager.gameManager.OtherPlayerData.TeamMemberCount = Msg.TeamMemberCount;

		if (Msg.CurrentTitleSpecified == true)
            GameManager.gameManager.OtherPlayerData.CurrentTitle = Msg.CurrentTitle;

		if (Msg.AvatarColorChangeSpecified == true)
            GameManager.gameManager.OtherPlayerData.AvatarColorChange = Msg.AvatarColorChange;

        // Unlike the fields around it, AvatarColorInfo has no Specified check, so whatever the
        // message holds replaces the stored AvatarColorInfos on every call.
        GameManager.gameManager.OtherPlayerData.AvatarColorInfos = Msg.AvatarColorInfo;

		if (Msg.GuildNameSpecified == true)
            GameManager.gameManager.OtherPlayerData.GuildName = Msg.GuildName;

		// The target property is spelled GuildPostition; callers reading the guild position must
		// use that name.
		if (Msg.GuildPositionSpecified == true)
            GameManager.gameManager.OtherPlayerData.GuildPostition = Msg.GuildPosition;

		if (Msg.ClothModelIdSpecified == true)
            GameManager.gameManager.OtherPlayerData.ClothModelId = Msg.ClothModelId;

        if (Msg.WeaponModelIdSpecified == true)
            GameManager.gameManager.OtherPlayerData.WeaponModelId = Msg.WeaponModelId;

		if (Msg.BigLevelSpecified == true)
            GameManager.gameManager.OtherPlayerData.BigLevel = Msg.BigLevel;

		if (Msg.SmallLevelSpecified == true)
            GameManager.gameManager.OtherPlayerData.SmallLevel = Msg.SmallLevel;

		if (Msg.ChangeJobLevelSpecified == true)
            GameManager.gameManager.OtherPlayerData.ChangeJobLevel = Msg.ChangeJobLevel;

		if (Msg.CombatPowerSpecified == true)
            GameManager.gameManager.OtherPlayerData.CombatPower = Msg.CombatPower;

		// Equipment is refilled only when the list exists and has at least one entry. An absent or
		// empty list never reaches FillOtherEquips and leaves the equipment data as CleanUp left
		// it.
		if (Msg.OtherEquipList != null && Msg.OtherEquipList.Count > 0)
		{
            GameManager.gameManager.OtherPlayerData.FillOtherEquips(Msg.OtherEquipList);
        }

        if (Msg.PMAttackSpecified == true)
            GameManager.gameManager.OtherPlayerData.PMAttack = Msg.PMAttack;

		if (Msg.WingIdSpecified == true)
            GameManager.gameManager.OtherPlayerData.WingId = Msg.WingId;

		if (Msg.PenetrateSpecified == true)
            GameManager.gameManager.OtherPlayerData.Penetrate = Msg.Penetrate;

		if (Msg.TenacitySpecified == true)
            GameManager.gameManager.OtherPlayerData.Tenacity = Msg.Tenacity;

		if (Msg.DamageDecSpecified == true)
            GameManager.gameManager.OtherPlayerData.DamageDec = Msg.DamageDec;

		if (Msg.DamageIncSpecified == true)
            GameManager.gameManager.OtherPlayerData.DamageInc = Msg.DamageInc;

		if (Msg.ShanBiLvSpecified == true)
            GameManager.gameManager.OtherPlayerData.ShanBiLv = Msg.ShanBiLv;

		if (Msg.DamageIncPercent1Specified == true)
            GameManager.gameManager.OtherPlayerData.DamageIncPercent1 = Msg.DamageIncPercent1;

		if (Msg.DamageIncPercent2Specified == true)
            GameManager.gameManager.OtherPlayerData.DamageIncPercent2 = Msg.DamageIncPercent2;

		if (Msg.DamageIncPercent3Specified == true)
            GameManager.gameManager.OtherPlayerData.DamageIncPercent3 = Msg.DamageIncPercent3;

		if (Msg.DamageIncPercent4Specified == true)
            GameManager.gameManager.OtherPlayerData.DamageIncPercent4 = Msg.DamageIncPercent4;

		if (Msg.DamageIncPercent5Specified == true)
            GameManager.gameManager.OtherPlayerData.DamageIncPercent5 = Msg.DamageIncPercent5;

		if (Msg.DamageIncPercent6Specified == true)
            GameManager.gameManager.OtherPlayerData.DamageIncPercent6 = Msg.DamageIncPercent6;

		if (Msg.DamageIncPercent7Specified == true)
            GameManager.gameManager.OtherPlayerData.DamageIncPercent7 = Msg.DamageIncPercent7;

		if (Msg.DamageIncPercent8Specified == true)
            GameManager.gameManager.OtherPlayerData.DamageIncPercent8 = Msg.DamageIncPercent8;

		if (Msg.PMDamageDecPercent1Specified == true)
            GameManager.gameManager.OtherPlayerData.PMDamageDecPercent1 = Msg.PMDamageDecPercent1;

		if (Msg.PMDamageDecPercent2Specified == true)
            GameManager.gameManager.OtherPlayerData.PMDamageDecPercent2 = Msg.PMDamageDecPercent2;

		if (Msg.PMDamageDecPercent3Specified == true)
            GameManager.gameManager.OtherPlayerData.PMDamageDecPercent3 = Msg.PMDamageDecPercent3;

		if (Msg.PMDamageDecPercent4Specified == true)
            GameManager.gameManager.OtherPlayerData.PMDamageDecPercent4 = Msg.PMDamageDecPercent4;

		if (Msg.PMDamageDecPercent5Specified == true)
            GameManager.gameManager.OtherPlayerData.PMDamageDecPercent5 = Msg.PMDamageDecPercent5;

		if (Msg.PMDamageDecPercent6Specified == true)
            GameManager.gameManager.OtherPlayerData.PMDamageDecPercent6 = Msg.PMDamageDecPercent6;

		if (Msg.PMDamageDecPercent7Specified == true)
            GameManager.gameManager.OtherPlayerData.PMDamageDecPercent7 = Msg.PMDamageDecPercent7;

		if (Msg.BlockPercentSpecified == true)
            GameManager.gameManager.OtherPlayerData.BlockPercent = Msg.BlockPercent;

		if (Msg.BlockIncPerentSpecified == true)
            GameManager.gameManager.OtherPlayerData.BlockIncPerent = Msg.BlockIncPerent;

		if(Msg.BlockDecPercentSpecified == true)
            GameManager.gameManager.OtherPlayerData.BlockDecPercent = Msg.BlockDecPercent;

		if (Msg.PenetrationPercentSpecified == true)
            GameManager.gameManager.OtherPlayerData.PenetrationPercent = Msg.PenetrationPercent;

		if (Msg.ActivityAvatarIdSpecified == true)
            GameManager.gameManager.OtherPlayerData.ActivityAvatarID = Msg.ActivityAvatarId;

		if (Msg.NormalBattleHealingSpecified == true)
            GameManager.gameManager.OtherPlayerData.NormalBattleHealing = Msg.NormalBattleHealing;

		if (Msg.SkillDamageDelPercentSpecified == true)
            GameManager.gameManager.OtherPlayerData.SkillDamageDelPercent = Msg.SkillDamageDelPercent;
        // PartnerName is set to an empty string before its Specified check. A message without a
        // partner therefore always shows an empty partner name, whatever CleanUp does.
        GameManager.gameManager.OtherPlayerData.PartnerName = "";
		if (Msg.PartnerNameSpecified == true)
            GameManager.gameManager.OtherPlayerData.PartnerName = Msg.PartnerName;

		if (Msg.DeCriticalSpecified == true)
            GameManager.gameManager.OtherPlayerData.DeCritical = Msg.DeCritical;

		if (Msg.SkillDamageIncPercentSpecified == true)
            GameManager.gameManager.OtherPlayerData.SkillDamageIncPercent = Msg.SkillDamageIncPercent;

		if (Msg.AttackRecoverHpSpecified == true)
            GameManager.gameManager.OtherPlayerData.AttackRecoverHp = Msg.AttackRecoverHp;

		if (Msg.XuanMingAttackSpecified == true)
            GameManager.gameManager.OtherPlayerData.XuanMingAttack = Msg.XuanMingAttack;

		if (Msg.XuanMingDefenceSpecified == true)
            GameManager.gameManager.OtherPlayerData.XuanMingDefence = Msg.XuanMingDefence;

		if (Msg.ChunYangAttackSpecified == true)
            GameManager.gameManager.OtherPlayerData.ChunYangAttack = Msg.ChunYangAttack;

		if (Msg.ChunYangDefenceSpecified == true)
            GameManager.gameManager.OtherPlayerData.ChunYangDefence = Msg.ChunYangDefence;

		if (Msg.WuJiAttackSpecified == true)
            GameManager.gameManager.OtherPlayerData.WuJiAttack = Msg.WuJiAttack;

		if (Msg.WuJiDefenceSpecified == true)
            GameManager.gameManager.OtherPlayerData.WuJiDefence = Msg.WuJiDefence;

        if (Msg.HeadPeiShiIdSpecified == true)
            GameManager.gameManager.OtherPlayerData.HeadPeiShiId = Msg.HeadPeiShiId;


        // Each request flag must be both specified and true. The team request is tested first, so
        // if both it and GuildMemberRequest are true, only the team branch runs and the detail
        // window is not opened.
        if (Msg.TeamMemberRequestSpecified == true && Msg.TeamMemberRequest == true)
        {

            UIManager.ShowUI((int)ManagerDef.ENUM_UI.UI_TEAM_RIGHT_PANEL);

            {
               
                // The event reads back from OtherPlayerData after all copies above. Name, Level
                // and ObjId are therefore the values just stored, or CleanUp's values if the
                // message omitted them.
                OtherPlayerData AnotherPdata = GameManager.gameManager.OtherPlayerData;
                CEventManager.Instance.FireEvent(EEventType.TeamPlayerInfo_TEAM_APPLY,
                                                 AnotherPdata.Name, AnotherPdata.Level, AnotherPdata.ObjId);
            }
        }
        else if (Msg.GuildMemberRequestSpecified == true && Msg.GuildMemberRequest == true)
        {                     
            // The guild member edit window is closed before the right panel opens; this branch
            // fires no event.
            UIManager.CloseUI((int)ManagerDef.ENUM_UI.GuildMemberEdit);
            UIManager.ShowUI((int)ManagerDef.ENUM_UI.UI_TEAM_RIGHT_PANEL);
        }
        else
        {
			// The message itself goes to ShowUI as the callback parameter, and the callback reads
			// it back as vParam[0].
			UIManager.ShowUI((int)ManagerDef.ENUM_UI.PlayerDetailShow, OpenUIOnCall_PlayerDetail, new object[] { Msg });
        }
    }

	/// <summary>
	/// This is the callback passed to ShowUI; bSync is not read. It takes the data for the set-data
	/// event straight from the raw message, not from OtherPlayerData, so unspecified fields are
	/// sent as the message property's own values.
	/// </summary>
	private static void OpenUIOnCall_PlayerDetail(bool bSync, object[] vParam)
	{
		Shark.GC_DispatchEventList.GC_DetailAttribute_Other Msg = vParam[0] as Shark.GC_DispatchEventList.GC_DetailAttribute_Other;

        // The event fires before the window object is looked up, so listeners get the data even if
        // the lookup below finds nothing.
        CEventManager.Instance.FireEvent(EEventType.PlayerDetail_SetData, Msg.UserName, Msg.Level, Msg.ObjId, Msg.Guid, Msg.ChangeJobLevel);
		GameObject playDetailUi = UIManager.GetUIByUIInfo((int)ManagerDef.ENUM_UI.PlayerDetailShow);
		// If no object is found for PlayerDetailShow, the method stops after the event and the
		// position update is skipped.
		if (null == playDetailUi)
		{
			return;
		}
        // Obtains a PlayerDetailLogic component from the window object through ComponetFactory and
        // then calls UpdatePosition(true) on it.
        PlayerDetailLogic PDetailData = ComponetFactory.Inst.CheckAndCreateComponent<PlayerDetailLogic>(playDetailUi, true, null);
        PDetailData.UpdatePosition(true);
	}
}
