/*
 * Closes the matching HUD through ET_CloseMatchingHud when a PvP match cancel succeeds with Result
 * 0; any other result changes nothing.
 */
using Shark;
using Lidgren.Network;
using DataCenter;

internal class GC_PvpMatchCancel_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_PvpMatchCancel_Ret data = msg as GC_DispatchEventList.GC_PvpMatchCancel_Ret;
        if (data == null)
        {
            return;
        }

        if (data.Result == 0)
        {
            CEventManager.Instance.FireEvent(EEventType.ET_CloseMatchingHud);
        }
    }
}
