/*
 * Removes the decomposed runes listed in the reply from local rune data. It then fires the delete
 * event with the same list, a general rune update and a red-point recheck, so listeners read data
 * that is already updated.
 */
using System.Collections.Generic;
using Shark;
using DataCenter;

public class GC_DecomposeRune_RetHandler
{
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_DecomposeRune_Ret domainMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_DecomposeRune_Ret;
        if (domainMsg == null)
        {
            return;
        }

        GameManager.gameManager.PlayerDataPool.RuneData.RemoveRuneUnit(domainMsg.RuneList);
        CEventManager.Instance.FireEvent<List<long>>(EEventType.ET_RuneOperateSucceed_Delete, domainMsg.RuneList);
        CEventManager.Instance.FireEvent(EEventType.ET_Rune_DataUpdata);

        GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
    }
}
