/*
 * Applies a god equipment strengthen reply to the player's per-part strengthen list, then fires a
 * refresh event with the level, hope exp, strengthen result and hope success.
 */
using Lidgren.Network;
using Shark;

internal class GC_GodEquipStrengthen_RetHandler
{
	public static void Execute(object msg, NetConnection conn)
	{
		GC_DispatchEventList.GC_GodEquipStrengthen_Ret gC_GodEquipStrengthen_Ret = msg as GC_DispatchEventList.GC_GodEquipStrengthen_Ret;
		if (gC_GodEquipStrengthen_Ret != null)
		{
			PlayerData playerDataPool = GameManager.gameManager.PlayerDataPool;
			// EquipPart is used directly as the list index, so it must be within the list's range.
			// Level and hope exp are written whatever StrResult holds.
			playerDataPool.GodEquipStrengthenList[gC_GodEquipStrengthen_Ret.EquipPart].m_LevelID = gC_GodEquipStrengthen_Ret.Level;
			playerDataPool.GodEquipStrengthenList[gC_GodEquipStrengthen_Ret.EquipPart].m_HopeExp = gC_GodEquipStrengthen_Ret.CurHopeExp;
			CEventManager.Instance.FireEvent<int, int, int, bool>(EEventType.FENSHEN_LVL_REFRESH, gC_GodEquipStrengthen_Ret.Level, gC_GodEquipStrengthen_Ret.CurHopeExp, gC_GodEquipStrengthen_Ret.StrResult, gC_GodEquipStrengthen_Ret.HopeSucc);
		}
	}
}
