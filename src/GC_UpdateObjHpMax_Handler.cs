/*
 * Sets a character's maximum HP from the server and fills its current HP to the same value.
 */
using Lidgren.Network;
using Games.LogicObj;
using Games;
using Shark;
public class GC_UpdateObjHpMax_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateObjHpMax vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateObjHpMax;
        if (null == vMsg)
        {
            return;
        }
        Obj_Character vObj = Singleton<ObjManager>.Instance.FindObjCharacterInScene((int)vMsg.ObjId);//找不到OBJ的话，可能是在显示隐藏Npc列表里
        if (null == vObj)
        {
            // If the ID is also absent from this data, nothing is changed.
            Obj_Init_Data vInitObjData = Singleton<ObjManager>.GetInstance().GetInitDataFromShowingNpc((int)vMsg.ObjId);
            if (vInitObjData != null)
            {
                vInitObjData.m_nCurHp = (int)vMsg.HpMax;
                vInitObjData.m_nHpMax = (int)vMsg.HpMax;
            }
            return;
        }

        // As in the fallback, current HP is set to HpMax too: with HpMax 6000, a character at 1200
        // ends at 6000 of 6000.
        vObj.BaseAttr.CurHp = (int)vMsg.HpMax;
        vObj.BaseAttr.HpMax = (int)vMsg.HpMax;
    }
}
