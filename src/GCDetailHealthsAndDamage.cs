/*
 * Handles a server broadcast of a heal or hit on a character: it picks a damage-board style,
 * applies the HP change to local state, and shows floating numbers. When the receiver is the main
 * player, the change goes into the shared player data pool. There it is clamped, may be held at 1
 * by an active impact, and full HP resets the dead state; an attacker may also become the
 * auto-selected target or the focused other player. For NPC receivers the HP is applied to the
 * object itself and a hurt animation may play. The style is chosen in steps, and later steps
 * override earlier ones: receiver and crit flags first, then five impact damage types.
 */
using System;
using Lidgren.Network;
using Games.LogicObj;
using Games.GlobeDefine;
using Shark;
using Games.ImpactModle;

// 治疗与伤害广播包
public class GCDetailHealthsAndDamage
{
    public static void Execute(object msg, NetConnection conn)
    {
        Shark.GC_DetailHealsAndDamages detailHealthsAndDamage = msg as Shark.GC_DetailHealsAndDamages;

        if (detailHealthsAndDamage == null)
        {
            return;
        }

        // A negative hp is damage and a positive one is healing; the sign picks the board style
        // and is dropped only when the number is shown.
        long hp = detailHealthsAndDamage.m_lHpModification;
        Obj_Character _objCh = Singleton<ObjManager>.Instance.FindObjCharacterInScene(detailHealthsAndDamage.m_nReceiverId);
        if (_objCh == null)
        {
            return;
        }
        GameDefine_Globe.DAMAGEBOARD_TYPE errortype = GameDefine_Globe.DAMAGEBOARD_TYPE.DT_HURT_ACTOR;
        if (detailHealthsAndDamage.m_nDamageType == (int)ECombatType.ECT_CRITICAL_HIT)
        {
            errortype = GameDefine_Globe.DAMAGEBOARD_TYPE.DT_CRITHURT_ACTOR;
        }
        Obj_MainPlayer mainPlayer = ObjManager.Instance.MainPlayer;
        if (mainPlayer != null && mainPlayer.ServerID == detailHealthsAndDamage.m_nReceiverId)
        {
            if (hp < 0)
            {
                errortype = GameDefine_Globe.DAMAGEBOARD_TYPE.DT_HURT_PLAYER;
                if (detailHealthsAndDamage.m_bCritical)
                {
                    errortype = GameDefine_Globe.DAMAGEBOARD_TYPE.DT_CRITHURT_PLAYER;
                }

                // Crit takes priority here, so the HuiXin style applies only when m_bCritical is
                // false.
                if (!detailHealthsAndDamage.m_bCritical && detailHealthsAndDamage.m_IsHuiXin)
                {
                    errortype = GameDefine_Globe.DAMAGEBOARD_TYPE.DT_HUIXINHURT_PLAYER;
                }
                // Taking damage closes the fitting UI if it is open.
                if (Singleton<FittingManager>.Instance.IsFitting)
                {
                    Singleton<FittingManager>.Instance.HideFittingUI();
                }
            }
            else
            {
                errortype = GameDefine_Globe.DAMAGEBOARD_TYPE.DT_HP_PLAYER;
            }

            PlayerData playData = GameManager.gameManager.PlayerDataPool;
            // The change is added to the pooled value, not to the object's BaseAttr, and the range
            // clamps come only after the checks below.
            playData.AttrData.CurHp += hp;

            if (playData.AttrData.CurHp <= 0)
            {
                // If HP fell to 0 or below, any active client impact whose table row has LogicID
                // 25 and first parameter 3 sets HP to 1 instead.
                for (int index = 0; index < playData.ClientImpactInfo.Count; index++)
                {
                    ClientImpactInfo impactInfo = playData.ClientImpactInfo[index];
                    Tab_Impact impact = DataInstance<Tab_Impact>.Instance.GetDataById(impactInfo.ImpactId);
                    if (impact != null && impact.LogicID == 25 && impact.ParamValue_List[0] == 3)
                    {
                        playData.AttrData.CurHp = 1;
                    }
                }
            }

            // Reaching exactly full HP clears the dead flag, moves a dying animation back to idle
            // and fires ET_OBJDIE_REFRESH.
            if (playData.AttrData.CurHp == playData.AttrData.MaxHP)
            {
                _objCh.BaseAttr.Die = false;
                if (_objCh.CurObjAnimState == GameDefine_Globe.OBJ_ANIMSTATE.OAS_DIE)
                {
                    _objCh.SetObjAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OAS_IDLE);
                }
                CEventManager.Instance.FireEvent<int>(EEventType.ET_OBJDIE_REFRESH, 0);

            }

            // Clamp to the range 0 to MaxHP; for example, MaxHP 1000, CurHp 950 and hp +100 give
            // 1050, which is stored as 1000.
            if (GameManager.gameManager.PlayerDataPool.AttrData.CurHp > GameManager.gameManager.PlayerDataPool.AttrData.MaxHP)
                GameManager.gameManager.PlayerDataPool.AttrData.CurHp = GameManager.gameManager.PlayerDataPool.AttrData.MaxHP;

            if (GameManager.gameManager.PlayerDataPool.AttrData.CurHp <= 0)
                GameManager.gameManager.PlayerDataPool.AttrData.CurHp = 0;

            CEventManager.Instance.FireEvent(EEventType.ET_UpdateMainPlayerInfo);

            // Only damage with a known sender reaches the target logic, and an hp of exactly 0
            // counts as damage here.
            if (hp <= 0 && detailHealthsAndDamage.m_nSenderIdSpecified)
            {
                Obj_Character senObjCha = Singleton<ObjManager>.Instance.FindObjCharacterInScene(detailHealthsAndDamage.m_nSenderId);
                if (senObjCha != null)
                {
                    //拉怪判断
                    if (senObjCha != mainPlayer.SelectTarget && senObjCha != mainPlayer
                        && mainPlayer.SelectTarget == null)
                    {
                        // If the main player has no target, the attacker is auto-selected, unless
                        // the attacker is the main player itself.
                        mainPlayer.OnSelectTarget(senObjCha, true);
                    }

                    if (senObjCha.ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_OTHERPLAYER)
                    {
                        Obj_OtherPlayer otherPlayer = senObjCha as Obj_OtherPlayer;
                        int myLv = GameManager.gameManager.PlayerDataPool.FocusOtherPlayer.Level;

                        //更新reside列表玩家数据        
                        if (otherPlayer.Level > myLv)
                        {
                            // An attacking other player whose level is above the current focus
                            // player's level replaces it, and ET_RESIDE_INCREASE is fired.
                            GameManager.gameManager.PlayerDataPool.FocusOtherPlayer = otherPlayer;
                            CEventManager.Instance.FireEvent<bool>(EEventType.ET_RESIDE_INCREASE, true);
                        }
                    }
                }
            }
            
            mainPlayer.UpdatePlayerTeamInfo(false);
        }
        else
        {
            // For other receivers the style follows m_bCritical, not the damage type that was
            // checked above.
            errortype = detailHealthsAndDamage.m_bCritical ? GameDefine_Globe.DAMAGEBOARD_TYPE.DT_CRITHURT_ACTOR : GameDefine_Globe.DAMAGEBOARD_TYPE.DT_HURT_ACTOR;
            if (!detailHealthsAndDamage.m_bCritical && detailHealthsAndDamage.m_IsHuiXin)
            {
                errortype = GameDefine_Globe.DAMAGEBOARD_TYPE.DT_HUIXINHURT_ACTOR;
            }
        }

        // These damage types replace any earlier choice, for every receiver.
        if (detailHealthsAndDamage.m_nDamageType == (int)ECombatType.ECT_ImpactDamage)
        {
            errortype = GameDefine_Globe.DAMAGEBOARD_TYPE.DT_IMPACT_DAMAGE;
        }
        else if (detailHealthsAndDamage.m_nDamageType == (int)ECombatType.ECT_IMPACTTHORN)
        {
            errortype = GameDefine_Globe.DAMAGEBOARD_TYPE.EDT_Impact_Thorn_Damage;
        }
        else if (detailHealthsAndDamage.m_nDamageType == (int)ECombatType.ECT_IMPACTREBOUND)
        {
            errortype = GameDefine_Globe.DAMAGEBOARD_TYPE.EDT_Impact_Rebound_Damage;
        }
        else if (detailHealthsAndDamage.m_nDamageType == (int)ECombatType.ECT_IMPACTDAMAGESHIELD)
        {
            errortype = GameDefine_Globe.DAMAGEBOARD_TYPE.EDT_Impact_Damageshield_Damage;
        }
        else if (detailHealthsAndDamage.m_nDamageType == (int)ECombatType.ECT_IMPACTRUBBINGDAMAGE)
        {
            errortype = GameDefine_Globe.DAMAGEBOARD_TYPE.EDT_Impact_rubbing_damage;
        }

        if (_objCh.ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_NPC)
        {
            Obj_NPC npc = _objCh as Obj_NPC;
            if (npc != null)
            {
                // When the main player has a target, this NPC's HP changes here only if the NPC is
                // not that target; when it is the target, its HP is left unchanged by this
                // handler.
                if (ObjManager.Instance.MainPlayer.SelectTarget != null)
                {
                    if (ObjManager.Instance.MainPlayer.SelectTarget != _objCh)
                    {
                        _objCh.BaseAttr.OldHp = _objCh.BaseAttr.CurHp;
                        _objCh.BaseAttr.CurHp += hp;
                        if (_objCh.BaseAttr.CurHp <= 0)
                            _objCh.BaseAttr.CurHp = 0;
                        // 非当前选中目标,显示头顶血条动画
                        if (npc.NPCHeadInfo != null)
                            npc.NPCHeadInfo.ShowBlood();
                    }
                }
                else
                {
                    _objCh.BaseAttr.OldHp = _objCh.BaseAttr.CurHp;
                    _objCh.BaseAttr.CurHp += hp;
                    if (_objCh.BaseAttr.CurHp <= 0)
                        _objCh.BaseAttr.CurHp = 0;
                }

                // Only ordinary NPCs that are idle and at peace play the hurt animation; bosses
                // and elites do not.
                if (npc.RoleBaseData != null && npc.RoleBaseData.NpcType != (int)NPCType.NT_BOSS && npc.RoleBaseData.NpcType != (int)NPCType.NT_ELITE
                    &&_objCh.CurObjAnimState == GameDefine_Globe.OBJ_ANIMSTATE.OAS_IDLE && _objCh.CombatState == ECombatState.ECS_Peace)
                {
                    _objCh.SetObjAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OAS_HURT);
                }
            }
        }

        long damage = Math.Abs(hp);
        // A count of 0 or 1 shows one board with the full amount.
        if (detailHealthsAndDamage.m_nCount <= 1)
        {
            _objCh.ShowDamageBoard(errortype, damage);
        }
        else
        {
            // Otherwise the amount is split evenly by integer division; for example, 1000 over 3
            // hits with a 500 ms interval shows 333 at 0, 0.5 and 1.0 seconds, and the remainder
            // of 1 is not shown.
            long lnHpModifications = damage / detailHealthsAndDamage.m_nCount;
            float fTime = (float)(detailHealthsAndDamage.m_fInterval) / 1000;
            for (int i = 0; i < detailHealthsAndDamage.m_nCount; ++i)
            {
                _objCh.ShowDamageBoardDelay(errortype, lnHpModifications, fTime * i, i);
            }
        }
    } 
}
