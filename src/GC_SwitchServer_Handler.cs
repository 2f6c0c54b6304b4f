/*
 * Moves the client to another server. GuestServerStart fires first, then SwitchToGuestServer is
 * called with the HostIp, port and HostSession from the message, so listeners are notified before
 * the switch call.
 */
using Lidgren.Network;
using Shark;
public class GC_SwitchServer_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_SwitchServer gC_SwitchServer;
        if ((gC_SwitchServer = (msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_SwitchServer)) != null)
        {
            CEventManager.Instance.FireEvent(EEventType.GuestServerStart);
            NetworkSystem.Instance.SwitchToGuestServer(gC_SwitchServer.HostIp, gC_SwitchServer.port, gC_SwitchServer.HostSession);
        }
    }
}
