/*
 * After a flower is sent, a Result of 0 opens UI 399, whose Init callback fires
 * UIEvent_SelectFlowerScore with the other player's name, the count, the flower id and the other
 * player's id; any other Result shows nothing.
 */
using Lidgren.Network;
using Shark;

public class GC_SendFlower_Ret_Handler
{
    public static void Execute( object msg, NetConnection conn )
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_SendFlower_Ret ackMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_SendFlower_Ret;

        if( null == ackMsg )
            return;

        if( ackMsg.Result == 0 )
            UIManager.ShowUI( 399, Init, new object[ ]{ ackMsg } );
    }

    static void Init( bool bSucceed, object[ ] vparam )
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_SendFlower_Ret ackMsg = vparam[ 0 ] as GC_DispatchEventList.GC_SearchFriend_Ret.GC_SendFlower_Ret;

        // Unlike the received-flower event, this event carries no anonymity flag.
        CEventManager.Instance.FireEvent<string, int, int, long>( EEventType.UIEvent_SelectFlowerScore, ackMsg.OtherName, ackMsg.FlowerCount, ackMsg.FlowerId, ackMsg.OtherId );
    }
}
