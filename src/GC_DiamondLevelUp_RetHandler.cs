/*
 * Passes a diamond level-up result message to the player's inlay data, which applies it.
 */
using Shark;
public class GC_DiamondLevelUp_RetHandler
{
	public static void Execute(object msg, Lidgren.Network.NetConnection conn)
	{
		Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_DiamondLevelUp_Ret _msg = msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_DiamondLevelUp_Ret;
		if (_msg == null)
		{
			return;
		}
		GameManager.gameManager.PlayerDataPool.InlayData.DiamondLevelUp(_msg);
	}
}
