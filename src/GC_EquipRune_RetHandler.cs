/*
 * Records a rune as equipped at the given slot in local rune data before firing the equip event
 * with that position. It then fires the general rune update and rechecks red points, so listeners
 * see the new state.
 */
using System;
using Shark;
using DataCenter;

public class GC_EquipRune_RetHandler
{
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_EquipRune_Ret domainMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_EquipRune_Ret;
        if (domainMsg == null)
        {
            return;
        }

        GameManager.gameManager.PlayerDataPool.RuneData.EquipRuneUnit(domainMsg.Guid, domainMsg.Pos);

        CEventManager.Instance.FireEvent<int>(EEventType.ET_RuneOperateSucceed_Equip, domainMsg.Pos);
        CEventManager.Instance.FireEvent(EEventType.ET_Rune_DataUpdata);

        GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
    }
}
