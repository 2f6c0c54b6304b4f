/*
 * Applies a server broadcast of changed attributes for one scene object to the client. Execute may
 * first reload a group point's model, then looks up the character by ObjId. If the character is
 * not in the scene, a few fields are copied into the pending init data of a showing NPC and the
 * rest are dropped. Otherwise each optional field is checked in a fixed order and applied to the
 * character, its player subclass, the main player's data pool, head-info UI or events.
 * Transformation reloads the model with LoadModelOkForBianShen as its callback, which restores
 * scale, weapon, wing and head info.
 */
using System;
using UnityEngine;
using Shark;
using Games.LogicObj;
using Games.GlobeDefine;
using ProtoBuf;
using Lidgren.Network;
using OBJ_TYPE = Games.GlobeDefine.GameDefine_Globe.OBJ_TYPE;
using OBJ_ANIMSTATE = Games.GlobeDefine.GameDefine_Globe.OBJ_ANIMSTATE;

/// <summary>
/// Keeps no fields, so nothing carries over between messages.
/// </summary>
public class GCBroadCastAttrHandler
{
    /// <summary>
    /// A field is applied only when its Specified flag is set, or for bind lists when the list is
    /// non-empty, so one message can carry any subset of attributes. Some later blocks return
    /// early, which skips every field after them in this message.
    /// </summary>
    public static void Execute(object msg, NetConnection conn)
    {
        GC_BroadCastAttr pBroadCastAttrMsg = msg as GC_BroadCastAttr;
        if (pBroadCastAttrMsg == null)
            return;
		// The group point reload runs before the character lookup and does not depend on it, so it
		// still applies when the handler returns at the lookup below.
		if (pBroadCastAttrMsg.GroupPointModelIdSpecified)
		{
			Obj_GroupPoint pGroupPoint = ObjManager.Instance.FindObjInScene(pBroadCastAttrMsg.ObjId) as Obj_GroupPoint;
			if(pGroupPoint != null)
				pGroupPoint.ReloadModel(pBroadCastAttrMsg.GroupPointModelId);
		}
		
        Obj_Character pCharacter = ObjManager.GetInstance().FindObjCharacterInScene(pBroadCastAttrMsg.ObjId);
        if (pCharacter == null) // 收到玩家属性广播但是不在场景中要特殊处理
        {
            // Only death, camp, PK value, model id and world boss award are copied into the cached
            // init data. Every other field in the message is discarded for an object that is not
            // yet in the scene.
            Obj_Init_Data data = ObjManager.GetInstance().GetInitDataFromShowingNpc(pBroadCastAttrMsg.ObjId);
            if (data != null)
            {
                if (pBroadCastAttrMsg.IsDieSpecified)
                {
                    // The presence of IsDie marks the pending data dead whatever the flag's value,
                    // and the pending moving flag is cleared with it.
                    data.m_IsDie = true;
                    data.m_bIsMoving = false;
                }

                if (pBroadCastAttrMsg.CampIdSpecified)
                {
                    data.m_Force = pBroadCastAttrMsg.CampId;
                }

                if (pBroadCastAttrMsg.PkValueSpecified)
                {
                    data.m_nPkValue = pBroadCastAttrMsg.PkValue;
                }

                if (pBroadCastAttrMsg.ModleIdSpecified)
                    data.m_CharModelID = pBroadCastAttrMsg.ModleId;

				if(pBroadCastAttrMsg.WorldBossAwardObjIdSpecified)
					data.m_nWorldBossAwardObjId = pBroadCastAttrMsg.WorldBossAwardObjId;
            }
                     
            // Everything below needs a live character, so the handler stops here whether or not
            // init data was found.
            return;
        }

        // Null for NPCs and other non-player characters. The main player also passes this cast,
        // and the main-player checks made through pOtherPlayer further down depend on that.
        Obj_OtherPlayer pOtherPlayer = pCharacter as Obj_OtherPlayer;
        if (pBroadCastAttrMsg.PkValueSpecified)
        {            
            // Stored on BaseAttr before the player's name board colour is refreshed.
            pCharacter.BaseAttr.PkValue = pBroadCastAttrMsg.PkValue;

            if (pOtherPlayer != null)
            {
                if (pBroadCastAttrMsg.PkValue > 0)
                {
                    pOtherPlayer.SetNameBoardColor();
                }
                else
                {
                    pOtherPlayer.SetNameBoardColor();
                }
            }
        }

        if (pBroadCastAttrMsg.IsDieSpecified)
        {
            // Set only for NPCs whose role data allows attack-fly, with a killer id in the
            // message, the killer in the scene and the killer's current skill carrying extra info.
            bool bAttackFly = false;
            if (pCharacter.ObjType == OBJ_TYPE.OBJ_TYPE_NPC)
            {
                Obj_NPC pNPC = pCharacter as Obj_NPC;
                if (pNPC != null)
                {
                    if (pNPC.RoleBaseData != null && pNPC.RoleBaseData.CanAttackFly && pBroadCastAttrMsg.KillerObjIdSpecified)
                    {
                        Obj_Character pKiller = ObjManager.Instance.FindObjCharacterInScene(pBroadCastAttrMsg.KillerObjId);
                        if (pKiller != null && pKiller.SkillCore.UsingSkillExInfo != null)
                        {
                            // AttackFlyRate is compared with a roll from Range(0, 10000), so it
                            // acts as a chance out of 10000. A rate of 2500 succeeds when the roll
                            // is below 2500.
                            bAttackFly = RandomHelper.Instance.Range(0, 10000) < pKiller.SkillCore.UsingSkillExInfo.AttackFlyRate;
                            if (bAttackFly)
                            {
                                // The NPC is turned toward the killer before OnDie receives
                                // bAttackFly.
                                pCharacter.FaceTo(pKiller.ObjTransform.position);
                            }
                        }
                    }
                }
            }

			// When the main player dies during auto combat, a relive flag is set on it before
			// OnDie runs. This handler never clears the flag.
			if(pBroadCastAttrMsg.IsDieSpecified && pCharacter.ObjType == OBJ_TYPE.OBJ_TYPE_MAINPLAYER)
            {
                if (GameManager.Instance.IsAutoCombat)
                {
                    ObjManager.Instance.MainPlayer.m_AutoCombatRelive = true;
                }
            }

            // Runs whenever IsDie is present, whatever its value.
            pCharacter.OnDie(bAttackFly, true);
        }

        if (pBroadCastAttrMsg.AvatarColorChange && pOtherPlayer != null)
        {
            // The colours are stored before any model or weapon rebuild below. The explicit
            // recolour further down runs only when neither rebuild happened.
            pOtherPlayer.AvatarColorInfos = pBroadCastAttrMsg.AvatarColorInfo;
        }

        // Records whether a full model or weapon rebuild ran, so the weapon-only and colour-only
        // paths below can be skipped.
        bool IsModelChange = false;
        // Rebuilds only for players, and only when the id is non-negative and differs from the
        // current one. The weapon id is passed when present, else -1. For example, model 5 with no
        // weapon field calls ChangeModel(-1, BloodAwakenId).
        if (pBroadCastAttrMsg.ModleIdSpecified && pCharacter.ModelID != pBroadCastAttrMsg.ModleId && pBroadCastAttrMsg.ModleId >= 0 && pOtherPlayer != null)
        {
            pOtherPlayer.ModelID = pBroadCastAttrMsg.ModleId;
            pOtherPlayer.ChangeModel(pBroadCastAttrMsg.WeaponIdSpecified ? pBroadCastAttrMsg.WeaponId : -1, pOtherPlayer.BloodAwakenId);
            IsModelChange = true;
        }

        // Runs only when no full model change happened; negative weapon ids are ignored. The main
        // player passes both checks, so it swaps its weapon model and also refreshes its team
        // info.
        if (!IsModelChange && pBroadCastAttrMsg.WeaponIdSpecified && pBroadCastAttrMsg.WeaponId >= 0)
        {
            if (pOtherPlayer != null)
            {
                pOtherPlayer.CurWeaponModelID = pBroadCastAttrMsg.WeaponId;
                pOtherPlayer.ChangePlayerWeaponModel();
                IsModelChange = true;
            }

            if (pCharacter.ObjType == OBJ_TYPE.OBJ_TYPE_MAINPLAYER)
            {
                ObjManager.Instance.MainPlayer.UpdatePlayerTeamInfo(true);
            }
        }

        if (!IsModelChange && pBroadCastAttrMsg.AvatarColorChange && pOtherPlayer != null)
        {
            // Body and weapon are recoloured separately, using the stored colour info and the
            // player's current model and weapon ids.
            FittingTool.ChangePlayerColor(pOtherPlayer, pOtherPlayer.ModelID, pOtherPlayer.AvatarColorInfos);
            FittingTool.ChangePlayerWeaponColor(pOtherPlayer, pOtherPlayer.CurWeaponModelID, pOtherPlayer.AvatarColorInfos);
        }

        if (pBroadCastAttrMsg.MoveSpeedSpecified)
        {
            pCharacter.OnMoveSpeedChange(pBroadCastAttrMsg.MoveSpeed);
        }

        if (pBroadCastAttrMsg.CampIdSpecified)
        {
            // The camp is stored before the name board is recoloured.
            pCharacter.BaseAttr.Force = pBroadCastAttrMsg.CampId;
            pCharacter.SetNameBoardColor();
            var pMainPlayer = ObjManager.Instance.MainPlayer;
            if (pMainPlayer != null && pMainPlayer.SelectTarget == pCharacter)
            {
                pMainPlayer.SelectTarget = pCharacter;
            }
        }

        if (pBroadCastAttrMsg.CombatStateSpecified)
        {
            // The raw integer is cast straight to ECombatState. A character in the WAITING or
            // READY animation state is reset to NONE.
            pCharacter.CombatState = (ECombatState)pBroadCastAttrMsg.CombatState;

            if (pCharacter.CurObjAnimState == OBJ_ANIMSTATE.OBJ_ANIMSTATE_WAITING ||
                pCharacter.CurObjAnimState == OBJ_ANIMSTATE.OBJ_ANIMSTATE_READY)
            {
                pCharacter.ResetObjAnimState(OBJ_ANIMSTATE.OBJ_ANIMSTATE_NONE);
            }

            // Any nonzero combat state fires OpenCombatUI; zero fires nothing.
            if (pBroadCastAttrMsg.CombatState != 0)
            {
                CEventManager.Instance.FireEvent(EEventType.OpenCombatUI);
            }
        }

        if (pBroadCastAttrMsg.IsReLiveSpecified)
        {
            pCharacter.OnRelife();
        }

        if (pBroadCastAttrMsg.RealmBigLevelSpecified)
        {
            pCharacter.BaseAttr.BigLevel = (eBigLevel)pBroadCastAttrMsg.RealmBigLevel;
            // SmallLevel is read together with BigLevel; only the BigLevel flag is checked.
            pCharacter.BaseAttr.SmallLevel = (eSmallLevel)pBroadCastAttrMsg.RealmSmallLevel;
            // The realm display name on the player's head info comes from the advanced row for the
            // new big level. Without that row, only the attributes change.
            Tab_AdvancedBase pAdvancedData = RealmData.GetAdvancedDataByLevel(pCharacter.BaseAttr.BigLevel);
            if (pAdvancedData != null)
            {
                if (pOtherPlayer != null && pOtherPlayer.m_playerHeadInfo != null)
                {
                    pOtherPlayer.m_playerHeadInfo.UpdateJingJie(pAdvancedData.Name, pOtherPlayer.BaseAttr.BigLevel);
                }
            }
        }

        if (pBroadCastAttrMsg.IsChiJiRuMoSpecified)
        {
            pCharacter.m_IsChiJiRuMo = pBroadCastAttrMsg.IsChiJiRuMo;
            if (pOtherPlayer != null && pOtherPlayer.m_playerHeadInfo != null)
            {
                pOtherPlayer.m_playerHeadInfo.ShowIsChiJiRuMo(pBroadCastAttrMsg.IsChiJiRuMo);
                // Each entry whose guid matches this player gets IsRuMo set to true, whatever the
                // message value. ChiJiRankChanged fires once per matching entry, because the loop
                // does not stop at the first match.
                for (int i = 0; i < GameManager.gameManager.PlayerDataPool.ChiJiPlayerList.Count; i++)
                {
                    if (GameManager.gameManager.PlayerDataPool.ChiJiPlayerList[i].PlayerGuid == pOtherPlayer.GUID)
                    {
                        GameManager.gameManager.PlayerDataPool.ChiJiPlayerList[i].IsRuMo = true;
                        CEventManager.Instance.FireEvent(EEventType.ChiJiRankChanged);
                    }
                }
            }
        }

        if (pBroadCastAttrMsg.ChiJiRankIdSpecified)
        {
            pCharacter.m_ChiJiRankId = pBroadCastAttrMsg.ChiJiRankId;
            if (pOtherPlayer != null && pOtherPlayer.m_playerHeadInfo != null)
            {
                pOtherPlayer.m_playerHeadInfo.UpdateChiJiRankId(pBroadCastAttrMsg.ChiJiRankId);
            }
        }

        if (pBroadCastAttrMsg.WingIdSpecified)
        {
            // Stored on BaseAttr first; players then rebuild the wing model and switch the effect
            // for the new id.
            pCharacter.BaseAttr.WingId = pBroadCastAttrMsg.WingId;
            if (pOtherPlayer != null)
            {
                pOtherPlayer.InitWingModel();
                pOtherPlayer.ChangeWingEffect(pCharacter.BaseAttr.WingId);
            }
        }

        // Main-player guild data goes to the data pool and other players' guild data goes onto the
        // object. These guild blocks run before the title block, which reads guild name and
        // position, so a message carrying both builds the title from the new guild data.
        if (pBroadCastAttrMsg.GuildGuidSpecified)
        {
            if (pCharacter.ObjType == OBJ_TYPE.OBJ_TYPE_MAINPLAYER)
            {
                GameManager.gameManager.PlayerDataPool.GuildId = pBroadCastAttrMsg.GuildGuid;
				CEventManager.Instance.FireEvent (EEventType.RefreshGuildName);
            }
            else
            {
                if (pOtherPlayer != null)
                {
                    pOtherPlayer.GuildGuid = pBroadCastAttrMsg.GuildGuid;
                }
            }
        }

        if (pBroadCastAttrMsg.GuildNameSpecified)
        {
            if (pCharacter.ObjType == OBJ_TYPE.OBJ_TYPE_MAINPLAYER)
            {
                GameManager.gameManager.PlayerDataPool.GuildName = pBroadCastAttrMsg.GuildName;
            }
            else
            {
                if (pOtherPlayer != null)
                {
                    pOtherPlayer.GuildName = pBroadCastAttrMsg.GuildName;
                }
            }
        }

        if (pBroadCastAttrMsg.GuildPositionSpecified)
        {
            if (pCharacter.ObjType == OBJ_TYPE.OBJ_TYPE_MAINPLAYER)
            {
                GameManager.gameManager.PlayerDataPool.GuildPosition = pBroadCastAttrMsg.GuildPosition;
            }
            else
            {
                if (pOtherPlayer != null)
                {
                    pOtherPlayer.GuildPosition = pBroadCastAttrMsg.GuildPosition;
                }
            }
        }

        if (pBroadCastAttrMsg.TitleIdSpecified)
        {
            pCharacter.BaseAttr.TitleId = pBroadCastAttrMsg.TitleId;
            // The head display is rebuilt only for players that have head info. The title id
            // itself is stored for every character.
            if (pOtherPlayer != null && pOtherPlayer.m_playerHeadInfo != null)
            {
                // These defaults stay in place when TitleId is 0, so UpdateTitle then receives no
                // table row, an empty name and quality 1.
                string szTitleName = "";
                int nQuality = 1;
                Shark.Tab_TitleBase pTitleInfo = null;

                int nGuildPos = -1;
                string szGuildName = string.Empty;
                // The main player's guild data lives in the data pool, other players' on the
                // object, matching where the guild blocks above store it.
                if (pOtherPlayer.ObjType == OBJ_TYPE.OBJ_TYPE_MAINPLAYER)
                {
                    if (GameManager.gameManager.PlayerDataPool != null)
                    {
                        nGuildPos = GameManager.gameManager.PlayerDataPool.GuildPosition;
                        szGuildName = GameManager.gameManager.PlayerDataPool.GuildName;
                    }
                }
                else
                {
                    nGuildPos = pOtherPlayer.GuildPosition;
                    szGuildName = pOtherPlayer.GuildName;
                }

                if (pBroadCastAttrMsg.TitleId != 0)
                {
                    if (130000001 == pBroadCastAttrMsg.TitleId)
                    {
                        // For this id, quality comes from the table but the displayed name is
                        // built from guild name and position. Without a guild name, the name stays
                        // empty.
                        pTitleInfo = DataInstance<Tab_TitleBase>.Instance.GetDataById(130000001);
                        if (pTitleInfo != null)
                        {
                            nQuality = pTitleInfo.Quality;
                        }
                        if (!string.IsNullOrEmpty(szGuildName))
                        {
                            szTitleName = GameManager.gameManager.PlayerDataPool.HonorData.MakeGuildTitleName(szGuildName, nGuildPos);
                        }
                    }
                    else if (pBroadCastAttrMsg.TitleId == -100)
                    {//特殊配置，TitleId=-100,代表要显示伴侣名字
                        // Quality is borrowed from the same table row as the guild title. The name
                        // is the partner name plus a dictionary suffix chosen by the role's Sex:
                        // one for 0, the other for any other value.
                        pTitleInfo = DataInstance<Tab_TitleBase>.Instance.GetDataById(130000001);
                        if (pTitleInfo != null)
                        {
                            nQuality = pTitleInfo.Quality;
                        }
                        if (pOtherPlayer.ObjType == OBJ_TYPE.OBJ_TYPE_MAINPLAYER)
                        {
                            if (GameManager.gameManager.PlayerDataPool != null)
                            {
                                Tab_RoleBaseAttr playerRoleBaseAttr = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.RoleBaseID);
                                if (playerRoleBaseAttr == null)
                                { return; }
                                if (playerRoleBaseAttr.Sex == 0)
                                {
                                    szTitleName = GameManager.gameManager.PlayerDataPool.PartnerName + StrDictionary.GetClientDictionaryString("#{1669021}");
                                }
                                else
                                {
                                    szTitleName = GameManager.gameManager.PlayerDataPool.PartnerName + StrDictionary.GetClientDictionaryString("#{1669022}");
                                }
                            }
                        }
                        else
                        {
                            Tab_RoleBaseAttr otherPlayerRoleBaseAttr = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(pOtherPlayer.BaseAttr.RoleBaseID);
                            if (otherPlayerRoleBaseAttr == null)
                            { return; }
                            if (otherPlayerRoleBaseAttr.Sex == 0)
                            {
                                szTitleName = pOtherPlayer.PartnerName + StrDictionary.GetClientDictionaryString("#{1669021}");
                            }
                            else
                            {
                                szTitleName = pOtherPlayer.PartnerName + StrDictionary.GetClientDictionaryString("#{1669022}");
                            }
                        }
                    }
                    else
                    {
                        // Any other id uses the table row's own name and quality. A missing row
                        // leaves the name empty and quality 1.
                        pTitleInfo = DataInstance<Tab_TitleBase>.Instance.GetDataById(pBroadCastAttrMsg.TitleId);
                        if (pTitleInfo != null)
                        {
                            szTitleName = pTitleInfo.Name;
                            nQuality = pTitleInfo.Quality;
                        }
                    }
                }

                // Called for every title id, including 0, so a zero id clears the title to the
                // defaults above.
                pOtherPlayer.m_playerHeadInfo.UpdateTitle(pTitleInfo, szTitleName, nQuality);

                // The returned flag is passed to UpdatePartner below.
                bool bIsOnlyShowGuild = pOtherPlayer.m_playerHeadInfo.UpdateGuildName(szGuildName, nGuildPos, pOtherPlayer.BaseAttr.ServerName, pOtherPlayer.BaseAttr.IsInOtherWorld);

                string szPartnerName = "";
                // The partner line is rebuilt after the title: it is shown only when PartnerGuid >
                // 0 and cleared otherwise.
                if (pOtherPlayer.ObjType == OBJ_TYPE.OBJ_TYPE_MAINPLAYER)
                {
                    if (GameManager.gameManager.PlayerDataPool != null && GameManager.gameManager.PlayerDataPool.PartnerGuid > 0)
                    {
                        Tab_RoleBaseAttr playerRoleBaseAttr = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.RoleBaseID);
                        if (playerRoleBaseAttr == null)
                        {
                            pOtherPlayer.m_playerHeadInfo.ClearPartner();
                            // Clears the partner line and then ends Execute, skipping all later
                            // fields.
                            return;
                        }
                        if (playerRoleBaseAttr.Sex == 0)
                        {
                            szPartnerName = GameManager.gameManager.PlayerDataPool.PartnerName + StrDictionary.GetClientDictionaryString("#{1669021}");
                        }
                        else
                        {
                            szPartnerName = GameManager.gameManager.PlayerDataPool.PartnerName + StrDictionary.GetClientDictionaryString("#{1669022}");
                        }
                        pOtherPlayer.m_playerHeadInfo.UpdatePartner(szPartnerName, bIsOnlyShowGuild);
                    }
                    else
                    {
                        pOtherPlayer.m_playerHeadInfo.ClearPartner();
                    }
                }
                else
                {
                    if (pOtherPlayer.PartnerGuid > 0)
                    {
                        Tab_RoleBaseAttr otherPlayerRoleBaseAttr = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(pOtherPlayer.BaseAttr.RoleBaseID);
                        // Unlike the main-player branch, a missing role row here only clears the
                        // partner line and processing continues.
                        if (otherPlayerRoleBaseAttr == null)
                        {
                            pOtherPlayer.m_playerHeadInfo.ClearPartner();
                        }
                        else
                        {
                            if (otherPlayerRoleBaseAttr.Sex == 0)
                            {
                                szPartnerName = pOtherPlayer.PartnerName + StrDictionary.GetClientDictionaryString("#{1669021}");
                            }
                            else
                            {
                                szPartnerName = pOtherPlayer.PartnerName + StrDictionary.GetClientDictionaryString("#{1669022}");
                            }                       
                            pOtherPlayer.m_playerHeadInfo.UpdatePartner(szPartnerName, bIsOnlyShowGuild);
                        }
                    }
                    else
                    {
                        pOtherPlayer.m_playerHeadInfo.ClearPartner();
                    }
                }
            }
        }

        if (pBroadCastAttrMsg.PoseIdSpecified)
        {
            // Only player types are accepted. A pose id with no table row is ignored.
            if (pCharacter.ObjType == OBJ_TYPE.OBJ_TYPE_MAINPLAYER ||
                    pCharacter.ObjType == OBJ_TYPE.OBJ_TYPE_OTHERPLAYER)
            {
                if (pOtherPlayer != null)
                {
                    Tab_PoseBase pPoseInfo = DataInstance<Tab_PoseBase>.Instance.GetDataById(pBroadCastAttrMsg.PoseId);
                    if (pPoseInfo != null)
                    {
                        pOtherPlayer.PlayPose(pPoseInfo);
                    }
                }
            }
        }

        if (pBroadCastAttrMsg.BindTypeSpecified)
        {
            // BindType is applied before BindParent, so the team-ship check below sees a bind type
            // sent in the same message.
            pCharacter.BindType = (EObjBindType)pBroadCastAttrMsg.BindType;
        }

        if (pBroadCastAttrMsg.BindParentSpecified)
        {
            pCharacter.BindParent = pBroadCastAttrMsg.BindParent;
            if (pOtherPlayer != null)
            {
                // A negative parent means unbound and clears the not-attackable flag. A
                // non-negative parent with the team-ship bind type sets it. Both cases reset the
                // move speed of the player's companion objects.
                if (pBroadCastAttrMsg.BindParent < 0)
                {
                    pOtherPlayer.InTeamShipNotCanAttacked = false;
                    if (pOtherPlayer.StarSoulObj != null)
                    {
                        pOtherPlayer.StarSoulObj.ResetMoveSpeed();
                    }
                    if(pOtherPlayer.XingHunObj != null)
                    {
                        pOtherPlayer.XingHunObj.ResetMoveSpeed();
                    }
                }
                else if (pOtherPlayer.BindType == EObjBindType.EObj_Bind_TeamShip)
                {
                    pOtherPlayer.InTeamShipNotCanAttacked = true;
                    if (pOtherPlayer.StarSoulObj != null)
                    {
                        pOtherPlayer.StarSoulObj.ResetMoveSpeed();
                    }
                    if (pOtherPlayer.XingHunObj != null)
                    {
                        pOtherPlayer.XingHunObj.ResetMoveSpeed();
                    }
                }
            }
        }

        // Removals are processed before additions.
        if (pBroadCastAttrMsg.DeleteBindChildrean.Count > 0)
        {
            pCharacter.OnDeleteBindChild(pBroadCastAttrMsg.DeleteBindChildrean);
        }

        if (pBroadCastAttrMsg.AddBindChildren.Count > 0)
        {
            pCharacter.OnAddBindChildren(pBroadCastAttrMsg.AddBindChildren);
        }

        if (pBroadCastAttrMsg.BianShenIdSpecified)
        {
            // Runs only for players and only when the id actually changes.
            if (pOtherPlayer != null && pOtherPlayer.BianShenId != pBroadCastAttrMsg.BianShenId)
            {
                // The previous transformation id is kept and passed to ReloadModel. The callback
                // reads it back as param1, and reads the player as param2.
                int nBeforBainShen = pOtherPlayer.BianShenId;
                pOtherPlayer.BianShenId = pBroadCastAttrMsg.BianShenId;
                // The table row is looked up after BianShenId is updated, through ShowModelID.
                Shark.Tab_CharModel pCharModel = DataInstance<Tab_CharModel>.Instance.GetDataById(pOtherPlayer.ShowModelID);
                if (pCharModel != null)
                {
                    ObjManager.ReloadModel(pOtherPlayer.rootObj, pCharModel.ResPath, nBeforBainShen, pOtherPlayer, pCharModel.Id, LoadModelOkForBianShen);
                }
            }
        }

        // Team id changes are ignored for the main player.
        if (pBroadCastAttrMsg.TeamIdSpecified && pCharacter.ObjType != OBJ_TYPE.OBJ_TYPE_MAINPLAYER)
        {
            if (pOtherPlayer != null)
            {
                pOtherPlayer.TeamId = pBroadCastAttrMsg.TeamId;
                pOtherPlayer.OnTeamIdChange();
            }
        }

        if (pBroadCastAttrMsg.PvpCampSpecified)
        {
            if (pCharacter.ObjType != OBJ_TYPE.OBJ_TYPE_MAINPLAYER)
            {
                if (pOtherPlayer != null)
                {
                    pOtherPlayer.PvpCamp = pBroadCastAttrMsg.PvpCamp;
                    pOtherPlayer.SetNameBoardColor();
                }
            }
            else
            {
                // The main player's PvP camp goes to the data pool and its name board is not
                // recoloured here.
                GameManager.gameManager.PlayerDataPool.PvpCamp = pBroadCastAttrMsg.PvpCamp;
            }
        }

        // Needs both skill and target ids.
        if (pBroadCastAttrMsg.SkillExIdSpecified && pBroadCastAttrMsg.SkillTargetIdSpecified)
        {
            // A dead character makes this return, which also skips every later field in the
            // message. The same holds for a missing skill core or an unknown skill id.
            if (pCharacter.CurObjAnimState == OBJ_ANIMSTATE.OBJ_ANIMSTATE_DIE)
                return;
            int SkillId = pBroadCastAttrMsg.SkillExId;
            int SrcObjId = pBroadCastAttrMsg.ObjId;
            int DstObjId = pBroadCastAttrMsg.SkillTargetId;
            if (pCharacter.SkillCore == null)
                return;

            Tab_SkillEx pData = DataInstance<Tab_SkillEx>.Instance.GetDataById(SkillId);
            if (pData == null)
                return;

            Obj_Character pDstHero = ObjManager.GetInstance().FindObjCharacterInScene(DstObjId);
            if (pDstHero != null)
            {
                // The target's name board is shown before the skill is played, if the target is in
                // the scene.
                pDstHero.ShowNameBoard();
            }

            pCharacter.SkillCore.UseSkill(SkillId, SrcObjId, DstObjId);
        }

        if (pBroadCastAttrMsg.BoardTeamShipIdSpecified && pOtherPlayer != null)
        {
            // The previous ship id decides which end effect to play. For example, going from 3 to
            // 0 plays ship 3's EndEffectId, going from 0 to 4 plays ship 4's StartEffectId, and
            // going from 0 to 0 plays nothing.
            int nBeforID = pOtherPlayer.TeamShipId;
            pOtherPlayer.TeamShipId = pBroadCastAttrMsg.BoardTeamShipId;
            if (pBroadCastAttrMsg.BoardTeamShipId > 0)
            {
                Tab_TeamShip pData = DataInstance<Tab_TeamShip>.Instance.GetDataById(pBroadCastAttrMsg.BoardTeamShipId);
                if (pData != null)
                {
                    pOtherPlayer.PlayEffect(pData.StartEffectId);
                }
            }
            else if(nBeforID > 0)
            {
                Tab_TeamShip pDataBefor = DataInstance<Tab_TeamShip>.Instance.GetDataById(nBeforID);
                if (pDataBefor != null)
                {
                    pOtherPlayer.PlayEffect(pDataBefor.EndEffectId);
                }
            }
        }

		if(pBroadCastAttrMsg.ActiveBloodAwakenIdSpecified)
		{
			if(pOtherPlayer != null)
				pOtherPlayer.OnBloodAwaken(pBroadCastAttrMsg.ActiveBloodAwakenId);
		}

		if(pBroadCastAttrMsg.WorldBossAwardObjIdSpecified)
		{
			Obj_NPC pNPC = pCharacter as Obj_NPC;
			if(pNPC != null)
				pNPC.WorldBossRewardObjId = pBroadCastAttrMsg.WorldBossAwardObjId;

			// A negative award id clears the recorded drop NPC to -1. Otherwise the NPC's ServerID
			// is recorded, and non-NPC characters leave it unchanged.
			if(pBroadCastAttrMsg.WorldBossAwardObjId < 0)
				GameManager.gameManager.PlayerDataPool.WorldBossDropNPCId = -1;
			else if(pNPC != null)
				GameManager.gameManager.PlayerDataPool.WorldBossDropNPCId = pNPC.ServerID;

			if(pNPC != null)
				pNPC.ChangeDropObj();
		}

        if (pBroadCastAttrMsg.ChangeJobLevelSpecified && pOtherPlayer != null)
        {
            // Every player gets the new level. The main player also rebuilds its sect skills and
            // fires the skill and level-up events.
            pOtherPlayer.BaseAttr.ChangeJobLevel = pBroadCastAttrMsg.ChangeJobLevel;

            if (pOtherPlayer is Obj_MainPlayer)
            {
                GameManager.gameManager.PlayerDataPool.UpdateMenPaiSkills();
                CEventManager.Instance.FireEvent<bool>(EEventType.CombatSkills, false);
                CEventManager.Instance.FireEvent(EEventType.PlayerLevelupNotify);
            }
        }

        if (pBroadCastAttrMsg.ShowStarSoulIdSpecified)
        {
            // The step defaults to 0 when absent. A step sent without a soul id is handled at the
            // end of Execute.
            int nStep = (pBroadCastAttrMsg.StarSoulStepLevelSpecified ? pBroadCastAttrMsg.StarSoulStepLevel : 0);
            pCharacter.InitStarSoulModel(pBroadCastAttrMsg.ShowStarSoulId, nStep);

            if (pCharacter.ObjType == OBJ_TYPE.OBJ_TYPE_MAINPLAYER)
            {
                CEventManager.Instance.FireEvent(EEventType.StarChange);
            }
        }

        if (pBroadCastAttrMsg.StarCountSpecified)
        {
            Obj_OtherPlayer pOtherPlayersObj = pCharacter as Obj_OtherPlayer;
            // The main player is excluded. The hook gets the old star count before the new one is
            // stored, because the object still holds the old value at that point.
            if (pOtherPlayersObj != null && !(pOtherPlayersObj is Obj_MainPlayer))
            {
                int nBeforeStar = pOtherPlayersObj.StarCount;
                ixlavo.hotfix.Utils.OnEquipStarCountChange(pOtherPlayersObj, nBeforeStar, pBroadCastAttrMsg.StarCount, pOtherPlayersObj.MenPai);
                pOtherPlayersObj.StarCount = pBroadCastAttrMsg.StarCount;
            }
        }

        if (pBroadCastAttrMsg.IsStunSpecified)
        {
            pCharacter.IsStun = pBroadCastAttrMsg.IsStun;
            // Movement stops only on becoming stunned; clearing a stun does not stop movement.
            if(pCharacter.IsMoving && pBroadCastAttrMsg.IsStun)
                pCharacter.StopMove(true);
            if (pCharacter.ObjType == OBJ_TYPE.OBJ_TYPE_OTHERPLAYER || pCharacter.ObjType == OBJ_TYPE.OBJ_TYPE_MAINPLAYER)
            {
                // Knock-type animation states are left alone. Otherwise players switch to STUN, or
                // to WAITING when the stun is cleared.
                if (pCharacter.CurObjAnimState != OBJ_ANIMSTATE.OBJ_ANIMSTATE_STRIKEBACK &&
                    pCharacter.CurObjAnimState != OBJ_ANIMSTATE.OBJ_ANIMSTATE_KNOCKBACK &&
                    pCharacter.CurObjAnimState != OBJ_ANIMSTATE.OBJ_ANIMSTATE_KNOCKUP &&
                    pCharacter.CurObjAnimState != OBJ_ANIMSTATE.OBJ_ANIMSTATE_FLYBACK)
                {
                    if (pBroadCastAttrMsg.IsStun) // 晕撞
                        pCharacter.SetObjAnimState(OBJ_ANIMSTATE.OBJ_ANIMSTATE_STUN);
                    else
                        pCharacter.SetObjAnimState(OBJ_ANIMSTATE.OBJ_ANIMSTATE_WAITING);
                }
            }
        }

        if (pBroadCastAttrMsg.IsJumpSpecified)
        {
            pCharacter.PlayJumpAnim();
        }

        if (pBroadCastAttrMsg.XingHunSelectIdSpecified &&
            pOtherPlayer != null && pOtherPlayer.XingHunSelectId != pBroadCastAttrMsg.XingHunSelectId)
        {
            pOtherPlayer.InitXingHunObj(pBroadCastAttrMsg.XingHunSelectId);
        }

        if (pBroadCastAttrMsg.PassiveSkillSpecified && pOtherPlayer != null)
        {
            if (pOtherPlayer.XingHunObj != null)
            {
                // The passive-skill flag only plays attack animation 1 on an existing XingHun
                // object.
                pOtherPlayer.XingHunObj.PlayAttack(1);
            }
        }

        // A step with no soul id only updates the effect. When both are present, the step was
        // already passed to InitStarSoulModel above.
        if (pBroadCastAttrMsg.StarSoulStepLevelSpecified && !pBroadCastAttrMsg.ShowStarSoulIdSpecified)
        {
            pCharacter.SetStarSoulModelEffect(pBroadCastAttrMsg.StarSoulStepLevel);
        }
    }

    /// <summary>
    /// Runs after the transformation model reloads. param1 is the previous transformation id and
    /// param2 is the player, both as passed to ReloadModel in Execute.
    /// </summary>
    private static void LoadModelOkForBianShen(string strName, GameObject instGo, object param1, object param2, object param3)
    {
        int _BefroModelId = (int)param1;
        Obj_OtherPlayer otherPlayerObj = param2 as Obj_OtherPlayer;
        if(otherPlayerObj == null)
            return;
        // 设置模型缩放
        Tab_CharModel _CharModel = DataInstance<Tab_CharModel>.Instance.GetDataById(otherPlayerObj.ShowModelID);
        if (_CharModel != null)
        {
            // Scale is applied uniformly on all three axes from the row for the current
            // ShowModelID. A missing row keeps the existing scale.
            otherPlayerObj.ObjTransform.localScale = new Vector3(_CharModel.Scale, _CharModel.Scale, _CharModel.Scale);
        }

        if (DataInstance<Tab_Vehicle>.Instance.GetDataById(otherPlayerObj.BianShenId) == null)//是载具变身的话，不处理武器模型
        {
            //武器模型变更
            otherPlayerObj.ChangePlayerWeaponModel();
            // The wing is rebuilt only when the player has a wing, i.e. WingId is not -1.
            if (otherPlayerObj.BaseAttr.WingId != -1)
            {
                otherPlayerObj.InitWingModel();
            }
        }
        if (otherPlayerObj.m_playerHeadInfo != null)
        {
            // The head picture and billboard height are refreshed only when head info exists.
            // Visibility is reset last in every case.
            otherPlayerObj.ChangeHeadPic();
            if (otherPlayerObj.m_playerHeadInfo.m_BillBoard != null)
            {
                otherPlayerObj.m_playerHeadInfo.m_BillBoard.RecoverHeight();
            }
        }

        otherPlayerObj.ResetVisibal();
    }
}
