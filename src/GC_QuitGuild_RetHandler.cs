/*
 * Fires the quit guild result event first, then refreshes the honor guild title when player data
 * exists, for every result code.
 */
using Lidgren.Network;
using Shark;

public class GC_QuitGuild_RetHandler
{
	public static void Execute(object msg, NetConnection conn)
	{
		GC_DispatchEventList.GC_QuitGuild_Ret gC_QuitGuild_Ret = msg as GC_DispatchEventList.GC_QuitGuild_Ret;
		if (gC_QuitGuild_Ret != null)
		{
			CEventManager.Instance.FireEvent<int>(EEventType.ON_GC_QuitGuild_Ret, gC_QuitGuild_Ret.Result);
			if (GameManager.gameManager.PlayerDataPool != null)
			{
				GameManager.gameManager.PlayerDataPool.HonorData.UpdateGuildTile();
			}
		}
	}
}
