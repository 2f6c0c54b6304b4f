/*
 * Applies a partial attribute update for a character in the scene: HP when it is sent, then impact
 * add and remove events and the enemy flag. Panel events go out only when the character is the
 * main player's current target and is not a statue NPC. In any other case the handler returns
 * after storing HP, so the impact and enemy-flag fields are dropped as well.
 */
using Lidgren.Network;
using Games.LogicObj;
using Games.GlobeDefine;
using Games.Events;
using Shark;

// 同步目标属性到当前玩家
public class GC_SyncSelectTargetAttrHandler
{

    public static void Execute(object msg, NetConnection conn)
    {
        Shark.GC_SyncSelectTargetAttr syncAttr = msg as Shark.GC_SyncSelectTargetAttr;

        if (syncAttr == null)
        {
            return;
        }
        Obj_Character _objCh = Singleton<ObjManager>.Instance.FindObjCharacterInScene(syncAttr.ObjId);
        if (_objCh == null)
        {
            return;
        }

        // OldHp keeps the previous value so that ET_UPDATE_OB_HP can show the change.
        if (syncAttr.CurHpSpecified)
        {
            _objCh.BaseAttr.OldHp = _objCh.BaseAttr.CurHp;
            _objCh.BaseAttr.CurHp = syncAttr.CurHp;
        }

        Obj_Character _selectTarget = Singleton<ObjManager>.Instance.MainPlayer.SelectTarget;
        if (_selectTarget == null || _selectTarget.ServerID != _objCh.ServerID)
        {
            return;
        }

        if (_selectTarget.ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_NPC)
        {
            Obj_NPC npc = _selectTarget as Obj_NPC;

            if (npc == null || npc.NPCType == NPCType.NT_STATUE)
            {
                return;
            }
        }

        // Like the HP assignment above, this runs only when CurHp was specified. The message
        // field itself is clamped so that the events carry a value of 0 or more.
        if (syncAttr.CurHpSpecified)
        {
            if (syncAttr.CurHp < 0)
            {
                syncAttr.CurHp = 0;
            }

            if (_selectTarget.BaseAttr.CurHp <= 0)
                _selectTarget.BaseAttr.CurHp = 0;

            // Other players always use ET_UPDATE_OB_OTHERPLAYERHP with their server id, while
            // other characters choose their event by ShowNameBoard.
            if (_objCh is Obj_OtherPlayer)
            {
                CEventManager.Instance.FireEvent<int, long, long>(EEventType.ET_UPDATE_OB_OTHERPLAYERHP, _objCh.ServerID, syncAttr.CurHp, syncAttr.HpMax);
            }
            else
            {
                Tab_RoleBaseAttr _roleBase = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(_selectTarget.BaseAttr.RoleBaseID);

                if (_roleBase != null)
                {
                    // Unlike the select-target handler, any value of 0 or below, not only -1, goes
                    // the same way as 1; for example, -1 gives the OTHERPLAYERHP event and 2 gives
                    // ET_UPDATE_OB_HP with the stored old and new HP.
                    if (_roleBase.ShowNameBoard <= 0 || _roleBase.ShowNameBoard == 1)
                    {
                        CEventManager.Instance.FireEvent<int, long, long>(EEventType.ET_UPDATE_OB_OTHERPLAYERHP, _objCh.ServerID, syncAttr.CurHp, syncAttr.HpMax);
                    }
                    else
                    {
                        CEventManager.Instance.FireEvent<Obj_Character, long, long, long>(EEventType.ET_UPDATE_OB_HP, _selectTarget, _selectTarget.BaseAttr.OldHp, _selectTarget.BaseAttr.CurHp, syncAttr.HpMax);
                    }
                }
            }
        }

        // AddImpact is tested for null rather than by a Specified flag, and the event pairs the
        // message's ObjId with the impact data.
        if (syncAttr.AddImpact != null)
        {
            CEventManager.Instance.FireEvent<int,
                Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDImpactData>(EEventType.ET_ADDIMPACT, syncAttr.ObjId, syncAttr.AddImpact);
        }

        // The delete event carries only the impact id, not the object id.
        if (syncAttr.DeleteImpactIdSpecified)
        {
            CEventManager.Instance.FireEvent<int>(EEventType.ET_DELETEIMPACT, syncAttr.DeleteImpactId);
        }

        if (syncAttr.IsEnemyUserSpecified)
        {
            _objCh.IsEnemyUser = syncAttr.IsEnemyUser;
        }
    }

}
