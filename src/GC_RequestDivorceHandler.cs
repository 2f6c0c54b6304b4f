/*
 * On GC_RequestDivorce_Ask, ignores the message fields and hands the divorce request to the marry
 * manager's RequestDivorce.
 */
using Shark;
using Games.GlobeDefine;
using Lidgren.Network;
public class GC_RequestDivorceHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_RequestDivorce_Ask ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_RequestDivorce_Ask;
        if (ret == null)
            return;
        GameManager.gameManager.MarryManager.RequestDivorce();
    }
}
