/*
 * Relays the Record of an OpenTianXingBaoGe reply through UpdateTianXingBaoGe. This handler keeps
 * no copy of the record in the player data pool.
 */
using Shark;


public class GC_TianXingBaoGe_RetHandler
{
	public static void Execute(object msg, Lidgren.Network.NetConnection conn)
	{
	    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenTianXingBaoGe_Ret gC_TianXingBaoGe_Ret;
		if ((gC_TianXingBaoGe_Ret = (msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenTianXingBaoGe_Ret)) != null)
        {

            CEventManager.Instance.FireEvent(EEventType.UpdateTianXingBaoGe, gC_TianXingBaoGe_Ret.Record);
		}
	}
}
