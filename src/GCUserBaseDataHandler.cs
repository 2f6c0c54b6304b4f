/*
 * Loads the main player's base data from the server into the shared player data pool, then
 * notifies listeners and runs login-time checks. Most fields are assigned straight across. Some
 * list fields are cleared and refilled, so a repeated message replaces them; others are appended
 * to without clearing. Subsystem blocks are handed to their own init or fill methods. The bag and
 * warehouse are sized from the pool's total sizes only after the unlock counts have been written.
 * The guid history, chat timers and red-point check run last.
 */
using System;
using Lidgren.Network;
using Shark;
using GameStatics = ixlavo.hotfix.GameStatics;
using Games.Events;

using Games.LogicObj;
using UnityEngine;

public class GCUserBaseDataHandler
{
	
	public static void Execute(System.Object msg, NetConnection conn)
	{
		GC_DispatchEventList.GC_UserBaseData receiveMsg = msg as GC_DispatchEventList.GC_UserBaseData;
		if (receiveMsg == null)
		{
			return;
		}
		
		int newLevel = 0;
		int oldLevel = GameManager.Instance.PlayerDataPool.AttrData.Level;
		if (0 != oldLevel)
		{
			newLevel = GameManager.Instance.PlayerDataPool.AttrData.Level;
		}
        
		GameStatics.DeviceActivationMonitor(700);
		PlayerData pData = GameManager.gameManager.PlayerDataPool;
		
		
		
		
		pData.AttrData.CurExp = receiveMsg.Exp;
        pData.AttrData.OffLineExp = receiveMsg.OffLineExp;
        //背包解锁数量
        pData.BagSizeYBUnlock = receiveMsg.BagSizeYBUnlocked;
        //仓库解锁数量
        pData.WarehouseSizeUnLocked = receiveMsg.WarehouseSizeUnlocked;
		
		pData.CuiTiExp = receiveMsg.CuiTiExp;
		pData.CuiTiLvl = receiveMsg.CuiTiLvl;
		
		pData.TattoolLvl = receiveMsg.TattoolLvl;
		
		pData.AttrData.CurHp = receiveMsg.CurHp;
		// Fired right after exp and HP are written and before the rest of the pool is filled, so
		// listeners at this point see those fields but not the later ones.
		CEventManager.Instance.FireEvent(EEventType.Event_Main_Player_Attribute_Change);
        pData.Poses = receiveMsg.Poses;

        pData.StarSoulData.InitStarSoulData(receiveMsg.StarSoulLevel, receiveMsg.StarSoulCurExp, receiveMsg.StarSoulData);

        // Cleared here and refilled from receiveMsg.SmeltBody by the loop further down.
        pData.SmeltBodyList.Clear();

        pData.NextFreeWishTick = receiveMsg.NextFreeWishTick;
        pData.NextFreeXHWishTick = receiveMsg.NextFreeXHWishTick;

        pData.CollectActivityEnd = receiveMsg.CollectActivityEnd;
        pData.JingXiXianGouData = receiveMsg.JingXiXianGouData;
        pData.MaxExpCS = receiveMsg.ExpCSBestRecord;
		
		pData.BenYuanData.FillBenYuanData (receiveMsg.BenYuanData.BagList, receiveMsg.BenYuanData.EquipList);
		pData.LingBaoData.FillLingBaoData (receiveMsg.LingBaoData);

		pData.JieYuanData.FillJieYuanData (receiveMsg.JieYuanData);
		
		pData.JieSoulStoneData.Init (receiveMsg.JieSoulStone);

        pData.XingZhangData.FillXingZhangData(receiveMsg.XingZhangData);
		
		// Each entry is copied field by field into a new SMDSmeltBody, so the pool holds its own
		// objects and not the message's entries.
		for (int i = 0; i < receiveMsg.SmeltBody.Count; i++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDSmeltBody smeltBody = new GC_DispatchEventList.GC_SearchFriend_Ret.SMDSmeltBody();
            smeltBody.m_LevelID = receiveMsg.SmeltBody[i].m_LevelID;
            smeltBody.m_CurExp = receiveMsg.SmeltBody[i].m_CurExp;
            pData.SmeltBodyList.Add(smeltBody);
        }
        pData.OffLineReward =  receiveMsg.OffLineData;

        // Same clear-and-copy pattern as the smelt body list, keyed by level id and current exp.
        pData.SmeltBodyElementList.Clear();
        for (int i = 0; i < receiveMsg.SmeltBodyElement.Count; i++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDSmeltBodyElement smeltBodyElement = new GC_DispatchEventList.GC_SearchFriend_Ret.SMDSmeltBodyElement();
            smeltBodyElement.m_LevelID = receiveMsg.SmeltBodyElement[i].m_LevelID;
            smeltBodyElement.m_CurExp = receiveMsg.SmeltBodyElement[i].m_CurExp;
            pData.SmeltBodyElementList.Add(smeltBodyElement);
        }

        pData.GodEquipStrengthenList.Clear();
        for (int i = 0 ; i < receiveMsg.GodEquipStrengthen.Count ; i++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDGodEquipStr godEquipStrengthen = new GC_DispatchEventList.GC_SearchFriend_Ret.SMDGodEquipStr();
            godEquipStrengthen.m_LevelID = receiveMsg.GodEquipStrengthen[i].m_LevelID;
            godEquipStrengthen.m_HopeExp = receiveMsg.GodEquipStrengthen[i].m_HopeExp;
            pData.GodEquipStrengthenList.Add(godEquipStrengthen);
        }

        // Clearing before adding keeps a second base-data message from doubling entries: three
        // levels received twice still leave three.
        pData.EquipStrengthenLvl.Clear();
        for (int i = 0 ; i < receiveMsg.EquipStrengthenLvl.Count ; i++)
        {
            pData.EquipStrengthenLvl.Add(receiveMsg.EquipStrengthenLvl[i]);
        }
        pData.EquipStrengthenExp.Clear();
        for (int i = 0 ; i < receiveMsg.EquipStrengthenExp.Count ; i++)
        {
            pData.EquipStrengthenExp.Add(receiveMsg.EquipStrengthenExp[i]);
        }

        pData.VipLvl = receiveMsg.VipInfo.VIPLvl;
        pData.VipExp = receiveMsg.VipInfo.VIPExp;
        pData.VipTime = receiveMsg.VipInfo.VIPTime;
        pData.OldVipLvl = receiveMsg.OldVipLvl;

        // The shop and enginery lists from here down are replaced wholesale by Clear then
        // AddRange.
        pData.GodEngineryExp.Clear();
        pData.GodEngineryExp.AddRange(receiveMsg.GodEngineryExp);

        // These are the same four shop lists that the time-limit activity handler refreshes for
        // return type 15.
        pData.RandomShopData.Clear();
        //shop refresh msg
        pData.RandomShopData.AddRange(receiveMsg.RandomShopInfo);
        pData.LimitShopInfo.Clear();
        pData.LimitShopInfo.AddRange(receiveMsg.LimitItemInfo);
        pData.PurchaseInfo.Clear();
        pData.PurchaseInfo.AddRange(receiveMsg.PurchaseInfo);
        pData.CurPur.Clear();
        pData.CurPur.AddRange(receiveMsg.CurRandomPurchaseInfo);

        //神器系统打包
        pData.GodEngineryLvl.Clear();
        pData.GodEngineryLvl.AddRange(receiveMsg.GodEngineryLvl);
        //等级礼包奖励限制
        pData.SetLvlGiftLimit(receiveMsg.LvlGiftLimit);

        // Rank data goes through the same setter that the time-limit activity handler uses for
        // return types it does not list.
        pData.SetActRankData(receiveMsg.ActRankData);
		pData.FreeRunesTreasureTime = receiveMsg.FreeRunesTreasureTime;
		
		// Appended without a Clear, unlike the lists above.
		pData.EquipXiLianAttrAndValue.AddRange (receiveMsg.EquipXiLianAttrAndValue);
        //Bag
        pData.BackPack.SetContainerSize(pData.TotalBagSize);

        // Fired after SetContainerSize, so listeners read the new bag capacity.
        CEventManager.Instance.FireEvent(EEventType.Evnet_ReFreshBagSize);
		
        //contribute
        pData.CurrentGuildContribute = receiveMsg.CurContribute;

        //guild ui
        pData.GuildId = receiveMsg.GuildId;
        pData.GuildAlert = receiveMsg.GuildAlert;
        // The alert event carries true in this branch; when both flags are false, no alert or
        // group event fires here.
        if (receiveMsg.GuildAlert.MemberAlert || receiveMsg.GuildAlert.GroupAlert)
        {
            CEventManager.Instance.FireEvent<bool>(EEventType.Event_GuildAlert, receiveMsg.GuildAlert.MemberAlert || receiveMsg.GuildAlert.GroupAlert);
            CEventManager.Instance.FireEvent(EEventType.Event_RefPlayerGroup);
        }
        pData.FrozenContribute = receiveMsg.FrozenContribute;

        //---guild
        pData.ApplyGuildId.AddRange(receiveMsg.ApplyGuildId);
        pData.InviteGuildId.AddRange(receiveMsg.InviteGuildId);
        GameManager.gameManager.GuildManager.GetGuildBlessInfoMsg();
		
		pData.InlayData.m_Data.AddRange(receiveMsg.EquipInlayData);
		
		// Realm levels arrive as ints and are cast to their enums before UpdateData.
		pData.RealmData.UpdateData(true, (Shark.eBigLevel)receiveMsg.m_RealmBigLevel, (Shark.eSmallLevel)receiveMsg.m_RealmSmallLevel, receiveMsg.m_RealmExp, 0);
		
        pData.WingData.InitData((eWingBigLevel)receiveMsg.WingBigLvl, (eWingSmallLevel)receiveMsg.WingSmallLvl, receiveMsg.WingExp, receiveMsg.WingId);
        pData.LifeSkillData.InitData(receiveMsg.LifeSkillIds, receiveMsg.Vitality);
        pData.CreateTime = receiveMsg.CreatePlayerTime;


        pData.PetData.Init(receiveMsg.PetData);
        pData.PetSoulStoneData.Init(receiveMsg.PetSoulStone);

        pData.SelStarSkyIndex = receiveMsg.SelStarSkyIndex;
        pData.ZhenFaData.InitData(receiveMsg.ZhenFaData, receiveMsg.SelfZhenFaId);
        pData.CurStorySceneId = receiveMsg.CurStorySceneId;

        pData.TeamShipData.AddData(receiveMsg.TeamShipData);
        pData.TeamShipData.SetSelectedIndex(receiveMsg.SelectTeamShipId);

        pData.BloodData.InitBloodData(receiveMsg.BloodData);
        
        //为玩家的Avatar穿戴装饰
        pData.AvatarData.Init(receiveMsg.AvatarData);

        //阵法
        pData.GuildFormationList = receiveMsg.Formation;

		pData.LastDeathTime = receiveMsg.LastDeathTime;

		pData.WingData.InitWingUnits(receiveMsg.WingUnits);

		// Sized from TotalWarehouseSize after WarehouseSizeUnLocked was written at the top of the
		// handler.
		pData.WarehouseData.InitWarehouseData(pData.TotalWarehouseSize);

		//禁言状态
		pData.SilenceTime = receiveMsg.SilenceTime;

		pData.PassiveSkillList.Clear();
		pData.PassiveSkillList.AddRange(receiveMsg.PassiveSkillList);

		pData.ProcessingChangeJobLevel = receiveMsg.ProcessingChangeJobLevel;
		pData.ProcessingChangeJobStage = receiveMsg.ProcessingChangeJobStage;
		pData.FillEquipSuiStoneData(receiveMsg.EquipSuitStoneDat);


        pData.RuneData.Init(receiveMsg.RuneData);
        
        // Rune spar and rune exp are passed both inside RuneData to Init and into the money table
        // under their own money types; the JuHun block below does the same for its three values.
        pData.Money.SetMoney(MONEYTYPE.MONEYTYPE_RUNESPAR, receiveMsg.RuneData.RuneSpar);
        pData.Money.SetMoney(MONEYTYPE.MONEYTYPE_RUNEDEBRIS, receiveMsg.RuneData.RuneExp);


        pData.ScenePoint = receiveMsg.ScenePoint;

		pData.JuHunData.InitJuHunData (receiveMsg.JuHunData.EquipList, receiveMsg.JuHunData.EquipCore, receiveMsg.JuHunData.JuHunBagList);
        pData.Money.SetMoney(MONEYTYPE.MONEYTYPE_JUHUNEXP, receiveMsg.JuHunData.JuHunExp);
        pData.Money.SetMoney(MONEYTYPE.MONEYTYPE_JUHUN, receiveMsg.JuHunData.JuHunStone);
        pData.Money.SetMoney(MONEYTYPE.MONEYTYPE_JUHUNSPAR, receiveMsg.JuHunData.JuHunSpar);

        pData.RechargeGiftTime = receiveMsg.RechargeGiftTime;


		pData.InitChangeShenTongInfo(receiveMsg.ChangeShenTongInfo);
		// Change info is initialised before the active ids are added one at a time.
		for (int j = 0; j < receiveMsg.ActiveShenTongId.Count; j++)
		{
			pData.AddShenTongId(receiveMsg.ActiveShenTongId[j]);
		}

		// Each impact entry is wrapped in a new ClientImpactInfo and appended; the list is not
		// cleared first.
		for (int j = 0; j < receiveMsg.ImpactData.Count; j++)
		{
			pData.ClientImpactInfo.Add(new Games.ImpactModle.ClientImpactInfo(receiveMsg.ImpactData[j]));
		}
		pData.YueKaStage = receiveMsg.YueKaStage;
		pData.TianFuData.Init(receiveMsg.TianFuData.UnUsePoint, receiveMsg.TianFuData.TianFuUnitList);
		pData.ShenShouData.Init(receiveMsg.ShenShouData);
		pData.ArtifactData.Init(receiveMsg.ArtifactData);

		// Level seal fields map to the blessing fields: StoreExp goes to BlessingExp and Exp to
		// curBlessingExp.
		pData.BlessingExp = receiveMsg.LevelSealdata.StoreExp;
		pData.curBlessingExp = receiveMsg.LevelSealdata.Exp;
		pData.BlessingLevel = receiveMsg.LevelSealdata.Level;
		
		pData.XingHunData.FillXingHunData(receiveMsg.XingHunData);
		pData.XingHunData.FillZhuanJingData (receiveMsg.ZhuanJingData.UnitList, receiveMsg.ZhuanJingData.ZhuanJingPoint);
		pData.XingHunData.FillTeZhiData (receiveMsg.TeZhiData.TeZhiBagList, receiveMsg.TeZhiData.TeZhiEquipList, receiveMsg.TeZhiData.StrengthenData, receiveMsg.TeZhiData.TeZhiPoint);

		pData.EmotionData.Init(receiveMsg.EmotionData);
		
		// Fired after the three XingHun fills and the emotion init, so listeners see all of them.
		CEventManager.Instance.FireEvent(EEventType.OnXingHunDatachanged);
		//version
		GameManager.Instance.CheckUpdate(receiveMsg.RemoteVersion);
        //billing
        Singleton<BillingManager>.Instance.InitBillingOnLogin();

        //guid
        if (PlayerPreferenceData.LastGuid <= 0)
            PlayerPreferenceData.LastGuid = receiveMsg.Guid;
        else
            PlayerPreferenceData.LastGuid = PlayerPreferenceData.CurGuid;
        // CurGuid is written after LastGuid so the previous CurGuid can be carried over first.
        // With Cur 5 and Last 3, guid 7 leaves Last 5 and Cur 7. On a first login with Last 0,
        // both become 7.
        PlayerPreferenceData.CurGuid = receiveMsg.Guid;

        //清理关注列表
        PlayerPreferenceData.IsLoadAuction = 0;
        PlayerPreferenceData.IsLoadFriend = 0;

        // Uses the VIP level from this message, not one read back from the pool.
        GameManager.gameManager.ChatManager.CleanUpChatTimer(Time.time, 0, receiveMsg.VipInfo.VIPLvl);

        //check redpoint
		GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
	}
}
