/*
 * Maps RetType to at most one event. A value of 3 fires OpenJuHunCopySceneMsgBox and 1 fires
 * FighingJuHunCopySceneMsg; any other value, such as 2, does nothing. No other field of the
 * message is read.
 */
using Lidgren.Network;
using Shark;
public class GC_JuHunCopyScene_Ret_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_JuHunCopyScene_Ret gC_JuHunCopyScene_Ret;
        if ((gC_JuHunCopyScene_Ret = (msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_JuHunCopyScene_Ret)) != null)
        {
            if (gC_JuHunCopyScene_Ret.RetType == 3)
            {
                CEventManager.Instance.FireEvent(EEventType.OpenJuHunCopySceneMsgBox);
            }
            else if (gC_JuHunCopyScene_Ret.RetType == 1)
            {
                CEventManager.Instance.FireEvent(EEventType.FighingJuHunCopySceneMsg);
            }
        }
    }
}
