/*
 * Accepts only a GC_EquipSopList message, then looks up the player data pool from the game manager
 * and returns.
 */
using Lidgren.Network;
using Shark;

public class GC_EquipSopListHandler
{
	public static void Execute(object msg, NetConnection conn)
	{
		GC_EquipSopList gC_EquipSopList = msg as GC_EquipSopList;
		if (gC_EquipSopList != null)
		{
			PlayerData playerDataPool = GameManager.gameManager.PlayerDataPool;
		}
	}
}
