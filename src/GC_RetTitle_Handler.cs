/*
 * Gives the full title reply to HonorData.TitleInit. This handler keeps no state of its own and
 * fires no event.
 */
using Shark;

public class GC_RetTitle_Handler
{
	public static void Execute(object msg, Lidgren.Network.NetConnection conn)
	{
	    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_RetTitle gC_RetTitle;
		if ((gC_RetTitle = (msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_RetTitle)) == null)
			return;

		GameManager.gameManager.PlayerDataPool.HonorData.TitleInit(gC_RetTitle);
	}
}
