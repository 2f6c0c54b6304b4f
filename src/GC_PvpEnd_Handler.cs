/*
 * Accepts a PvP end message and does nothing with it.
 */
using Shark;
using Lidgren.Network;
using DataCenter;

internal class GC_PvpEnd_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
    }
}
