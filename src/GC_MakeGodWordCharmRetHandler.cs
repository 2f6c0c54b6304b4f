/*
 * Fires an event with no arguments when a make god word charm reply arrives; the contents of the
 * message are not read.
 */
using Lidgren.Network;
using Shark;

public class GC_MakeGodWordCharmRetHandler
{
	public static void Execute(object msg, NetConnection conn)
	{
		GC_DispatchEventList.GC_SearchFriend_Ret.GC_MakeGodWordCharmRet gC_MakeGodWordCharmRet = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_MakeGodWordCharmRet;
		if (gC_MakeGodWordCharmRet != null)
		{
			CEventManager.Instance.FireEvent(EEventType.GC_MakeGodWordCharmRET);
		}
	}
}
