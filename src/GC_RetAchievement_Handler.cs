/*
 * Hands the whole achievement reply object, not extracted fields, to HonorData.AchieveInit. This
 * handler fires no event.
 */
using Shark;

public class GC_RetAchievement_Handler
{
	public static void Execute(object msg, Lidgren.Network.NetConnection conn)
	{
	    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_RetAchievement gC_RetAchievement;
		if ((gC_RetAchievement = (msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_RetAchievement)) == null)
			return;

		GameManager.gameManager.PlayerDataPool.HonorData.AchieveInit(gC_RetAchievement);
	}
}
