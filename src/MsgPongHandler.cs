/*
 * Passes a Msg_Pong's ping and pong send times to NetworkSystem, then fires ET_PlayerPing with the
 * ping time ServerTimeHelper computes from the original ping send time.
 */
using Shark;
using Lidgren.Network;
using Games.Events;


public class MsgPongHandler
{

    public static void Execute(object msg, NetConnection conn)
    {
        Msg_Pong rsp = msg as Msg_Pong;
        if (rsp == null)
        {
            return;
        }

        NetworkSystem.Instance.OnPong(rsp.send_ping_time, rsp.send_pong_time);
        int ping_time = ServerTimeHelper.GetPingTime(rsp.send_ping_time);
        CEventManager.Instance.FireEvent<int>(EEventType.ET_PlayerPing, ping_time);
    }
}
