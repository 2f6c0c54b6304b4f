/*
 * Replaces the cached rank list, reward list, own rank and points with the reply's values, writing
 * all four before UpdateCupRank fires.
 */
using Shark;


public class GC_WorldCupRank_RetHandler
{
	public static void Execute(object msg, Lidgren.Network.NetConnection conn)
	{
	    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_WorldCupRank_Ret gC_WorldCupRank_Ret;
		if ((gC_WorldCupRank_Ret = (msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_WorldCupRank_Ret)) == null)
			return;

		GameManager.gameManager.PlayerDataPool.WorldCupRankList = gC_WorldCupRank_Ret.RankList;
		GameManager.gameManager.PlayerDataPool.WorldCupRankRewardList = gC_WorldCupRank_Ret.RankRewardList;
		// A reply without Rank stores -1 rather than the field's default value.
		GameManager.gameManager.PlayerDataPool.WorldCupRank = (gC_WorldCupRank_Ret.RankSpecified ? gC_WorldCupRank_Ret.Rank : -1);
		GameManager.gameManager.PlayerDataPool.WorldCupRankPoint = gC_WorldCupRank_Ret.WorldCupPoint;
		CEventManager.Instance.FireEvent(EEventType.UpdateCupRank);
	}
}
