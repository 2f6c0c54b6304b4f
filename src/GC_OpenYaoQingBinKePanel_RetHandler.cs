/*
 * Execute has an empty body, so receiving this message changes nothing on the client.
 */
using Shark;
using Games.GlobeDefine;
using Lidgren.Network;
public class GC_OpenYaoQingBinKePanel_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
    }
}
