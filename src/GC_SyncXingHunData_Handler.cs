/*
 * Accepts this message type but takes no action, because Execute is empty.
 */
using Lidgren.Network;
using Shark;

public class GC_SyncXingHunData_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
    }
}
