/*
 * Adds one rune hole to local rune data when the unlock reply arrives, then fires the rune data
 * update and rechecks red points; none of the message's fields are read.
 */
using Shark;
using DataCenter;

public class GC_UnLockRuneHoleHandler
{
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_UnLockRuneHole domainMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_UnLockRuneHole;
        if (domainMsg == null)
        {
            return;
        }

        GameManager.gameManager.PlayerDataPool.RuneData.AddRuneHole();
        CEventManager.Instance.FireEvent(EEventType.ET_Rune_DataUpdata);

        GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
    }
}
