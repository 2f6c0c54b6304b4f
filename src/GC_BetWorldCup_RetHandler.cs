/*
 * Forwards a bet result as BetCupResult carrying MatchId, Type and Point, in that order. Other
 * message types return early, and nothing is stored.
 */
using Shark;


public class GC_BetWorldCup_RetHandler
{
	public static void Execute(object msg, Lidgren.Network.NetConnection conn)
	{
	    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_BetWorldCup_Ret gC_BetWorldCup_Ret;
		if ((gC_BetWorldCup_Ret = (msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_BetWorldCup_Ret)) == null)
			return;

		CEventManager.Instance.FireEvent(EEventType.BetCupResult, gC_BetWorldCup_Ret.MatchId, gC_BetWorldCup_Ret.Type, gC_BetWorldCup_Ret.Point);
	}
}
