/*
 * Fires a LoginQueueStatus event carrying a dictionary string formatted with the queue index and
 * an estimated wait in minutes.
 */
using Shark;
using Lidgren.Network;
using UnityEngine;

public class GCLoginQueueStatusHandler
{
    static public void Execute( object msg, NetConnection conn )
    {
        Shark.GC_LOGIN_QUEUE_STATUS rec = msg as Shark.GC_LOGIN_QUEUE_STATUS;

        if (rec == null)
            return;

        int time = (rec.index + 1) * rec.WaitSec / 60;
        // Integer division floors short waits: index 0 with WaitSec 30 gives 30 / 60 = 0, so 1 is
        // shown instead.
        time = time > 0 ? time : 1;
        CEventManager.Instance.FireEvent<string>(EEventType.LoginQueueStatus,
            StrDictionary.GetClientDictionaryString("#{30621}", rec.index, time));
    }
}
