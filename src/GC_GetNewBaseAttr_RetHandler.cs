/*
 * Overwrites the player's cached base attributes with the values sent by the server.
 */
using UnityEngine;
using Lidgren.Network;
using Shark;

public class GC_GetNewBaseAttr_RetHandler
{
    static public void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_GetNewBaseAttr_Ret pGCMsg = msg as GC_DispatchEventList.GC_GetNewBaseAttr_Ret;
        if (null == pGCMsg)
        {
            return;
        }

        // Only these seven fields are changed. This handler fires no event, so nothing here tells
        // views to redraw.
        var attrData = GameManager.gameManager.PlayerDataPool.AttrData;
        attrData.BaseMaxHp = pGCMsg.BaseMaxHp;
        attrData.PMAttack = pGCMsg.PMAttack;
        attrData.BasePMDefence = pGCMsg.BasePMDefence;
        attrData.BaseHit = pGCMsg.BaseHit;
        attrData.BaseMiss = pGCMsg.BaseMiss;
        attrData.ElemAttack = pGCMsg.ElemAttack;
        attrData.ElemDefence = pGCMsg.ElemDefence;
    }
}
