/*
 * Only fires OnNewMailNotify; the message's contents are not read and the cached mail list is not
 * touched.
 */
using System;
using Lidgren.Network;
using Shark;
using static Shark.GC_DispatchEventList;


public class GC_NewMailNotifyHandler
{
    public static void Execute(System.Object msg, NetConnection conn)
    {
        GC_NewMailNotify vMsg = msg as GC_NewMailNotify;
        if (vMsg == null)
        {
            return;
        }

        CEventManager.Instance.FireEvent(EEventType.OnNewMailNotify);
    }
}
