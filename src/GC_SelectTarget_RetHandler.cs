/*
 * Applies a server HP snapshot to a character in the scene and, when that character is the main
 * player's current target, refreshes the target panels. The new HP is stored on any character that
 * is found, with the prior value kept in OldHp, before the checks that may return early. The
 * events fired depend on whether the message carries a Guid: if it does, the boss HP event gets
 * the guid and HeadPeiShiId. Otherwise the choice follows the target's ShowNameBoard table value.
 */
using System;
using Lidgren.Network;
using Games.LogicObj;
using Games.GlobeDefine;
using Games.Events;
using Shark;

public class GC_SelectTarget_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        Shark.GC_SelectTarget_Ret selectTarget = msg as Shark.GC_SelectTarget_Ret;

        if (selectTarget == null)
        {
            return;
        }

        Obj_Character _objCh = Singleton<ObjManager>.Instance.FindObjCharacterInScene(selectTarget.ObjId);
        if (_objCh == null)
        {
            return;
        }

        _objCh.BaseAttr.OldHp = _objCh.BaseAttr.CurHp;
        _objCh.BaseAttr.CurHp = selectTarget.CurHp;

        Obj_Character _selectTarget = Singleton<ObjManager>.Instance.MainPlayer.SelectTarget;

        // The panel logic continues only when the updated character is the current target.
        if (_selectTarget == null || _selectTarget.ServerID != _objCh.ServerID)
        {
            return;
        }

        // A message whose Guid equals the main player's own GUID stops here, after the HP was
        // already stored.
        if (Singleton<ObjManager>.Instance.MainPlayer.GUID == selectTarget.Guid)
        {
            return;
        }

        // Only the stored HP is clamped at 0; the events below pass selectTarget.CurHp as it
        // arrived.
        if (_selectTarget.BaseAttr.CurHp <= 0)
            _selectTarget.BaseAttr.CurHp = 0;

        if (_selectTarget.ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_NPC)
        {
            Obj_NPC npc = _selectTarget as Obj_NPC;

            // Statue NPCs, and NPC-typed objects that are not Obj_NPC, get no panel refresh.
            if (npc == null || npc.NPCType == NPCType.NT_STATUE)
            {
                return;
            }
        }


        //boss和其他玩家hp更新
        if (selectTarget.GuidSpecified)
        {
            CEventManager.Instance.FireEvent(EEventType.ET_RefreshTargetInfo);
            CEventManager.Instance.FireEvent(EEventType.ET_RefreshResideTargetInfo);
            CEventManager.Instance.FireEvent<Obj_Character, long, long, long, bool, int>(EEventType.ET_UpdateBossHpInfo, _objCh, selectTarget.CurHp, selectTarget.HpMax, selectTarget.Guid, true, selectTarget.HeadPeiShiId);
        }
        else
        {
            Tab_RoleBaseAttr _roleBase = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(_selectTarget.BaseAttr.RoleBaseID);

            if (_roleBase != null)
            {
                // A ShowNameBoard value of 0 or 1 sends the boss HP event with false as its fifth
                // argument, and -1 sends it with true. Any other value hides the target panels and
                // fires ET_UpdateTargetInfo with the old and new HP instead. A missing table row
                // fires nothing.
                if (_roleBase.ShowNameBoard == 0 || _roleBase.ShowNameBoard == 1)
                {
                    CEventManager.Instance.FireEvent(EEventType.ET_RefreshTargetInfo);
                    CEventManager.Instance.FireEvent(EEventType.ET_RefreshResideTargetInfo);
                    CEventManager.Instance.FireEvent<Obj_Character, long, long, long, bool, int>(EEventType.ET_UpdateBossHpInfo, _selectTarget, selectTarget.CurHp, selectTarget.HpMax, -1, false, -1);
                }
                else if (_roleBase.ShowNameBoard == -1)
                {
                    CEventManager.Instance.FireEvent(EEventType.ET_RefreshTargetInfo);
                    CEventManager.Instance.FireEvent(EEventType.ET_RefreshResideTargetInfo);
                    CEventManager.Instance.FireEvent<Obj_Character, long, long, long, bool, int>(EEventType.ET_UpdateBossHpInfo, _selectTarget, selectTarget.CurHp, selectTarget.HpMax, -1, true, -1);
                }
                else
                {
                    CEventManager.Instance.FireEvent(EEventType.ET_HideTargetInfo);
                    CEventManager.Instance.FireEvent(EEventType.ET_HideResideTargetInfo);
                    CEventManager.Instance.FireEvent<Obj_Character, long, long, long>(EEventType.ET_UpdateTargetInfo, _selectTarget, _selectTarget.BaseAttr.OldHp, _selectTarget.BaseAttr.CurHp, selectTarget.HpMax);
                }
            }
        }

        // IsEnemyUser is copied only when the field was sent, and only if none of the earlier
        // returns was taken.
        if (selectTarget.IsEnemyUserSpecified)
        {
            _objCh.IsEnemyUser = selectTarget.IsEnemyUser;
        }

    }


}
