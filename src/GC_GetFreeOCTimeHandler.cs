/*
 * Handles the result of claiming free OC time. Success fires the VIP update event, rechecks up and
 * red-point markers and shows a tip. A claim made too early shows a different tip, and other
 * results are ignored.
 */
using UnityEngine;
using Lidgren.Network;
using Shark;

public class GC_GetFreeOCTimeHandler
{
	static public void Execute(object msg, NetConnection conn)
    {
		GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetFreeOCTime_Ret pGCMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetFreeOCTime_Ret;
		
		if(null == pGCMsg)
		{
			return;
		}
		
		switch((uint)pGCMsg.RetType)
        {
			case (uint)EOCTimeOpType.ROT_GetFreeOCTimeSucceed:
				CEventManager.Instance.FireEvent(EEventType.ON_UPDATE_VIP_OCKET);
				GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
				MessageTipManager.ShowTips(3293);
				break;
			case (uint)EOCTimeOpType.ROT_GetFreeOCTimeTimeNotOut:
				MessageTipManager.ShowTips(3295);
				break;
			default:
				break;
		}
    }
}
