/*
 * Opens UI 399 for a received flower. Once UIManager invokes the Init callback, that callback
 * fires an event with the sender name, count, flower id, anonymity flag and sender id.
 */
using Lidgren.Network;
using Shark;

public class GC_GetFlower_Ret_Handler
{
    public static void Execute( object msg, NetConnection conn )
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetFlower_Ret ackMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetFlower_Ret;

        if( null == ackMsg )
            return;

        UIManager.ShowUI( 399, Init, new object[ ]{ ackMsg } );
    }

    static void Init( bool bSucceed, object[ ] vparam )
    {
        // The message arrives as the first element of the parameter array built in Execute.
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetFlower_Ret ackMsg = vparam[ 0 ] as GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetFlower_Ret;

        CEventManager.Instance.FireEvent<string, int, int, bool,long>( EEventType.UIEvent_GetFlowerScore, ackMsg.SendplayerName, ackMsg.FlowerCount, ackMsg.FlowerId, ackMsg.isAnonymous, ackMsg.SendplayerId );
    }
}
