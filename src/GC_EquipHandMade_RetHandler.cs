/*
 * Forwards a hand-made equipment reply as one event carrying the result code, the equipment id and
 * the equipment guid, in that order.
 */
using Lidgren.Network;
using Shark;

public class GC_EquipHandMade_RetHandler
{
	public static void Execute(object msg, NetConnection conn)
	{
		GC_DispatchEventList.GC_EquipHandMade_Ret gC_EquipHandMade_Ret = msg as GC_DispatchEventList.GC_EquipHandMade_Ret;
		if (gC_EquipHandMade_Ret != null)
		{
			CEventManager.Instance.FireEvent<int, int, long>(EEventType.ON_EquipHandMade_RET, gC_EquipHandMade_Ret.Result, gC_EquipHandMade_Ret.EquipId, gC_EquipHandMade_Ret.EquipGuid);
		}
	}
}
