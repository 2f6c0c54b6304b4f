/*
 * Removes the decomposed JieYuan units from JieYuanData, announces the item count and data
 * changes, rechecks the JieYuan red point, and closes UIs 409, 410 and 411.
 */
using System;
using Lidgren.Network;
using Shark;
using static Shark.GC_DispatchEventList;

internal class GC_DecomposeJieYuan_Ret_Handler
{
    public static void Execute(System.Object msg, NetConnection conn)
    {
        GC_SearchFriend_Ret.GC_DecomposeJieYuan_Ret vMsg = msg as GC_SearchFriend_Ret.GC_DecomposeJieYuan_Ret;
        if (vMsg == null)
        {
            return;
        }

        GameManager.gameManager.PlayerDataPool.JieYuanData.DeleteJieYuanUnit(vMsg.List);

        // The count change event carries 0 as its long argument.
        CEventManager.Instance.FireEvent<long>(EEventType.OnJieSoulStoneItemCountChange, 0);
        CEventManager.Instance.FireEvent(EEventType.OnJieSoulStoneDataChange);
        GameManager.gameManager.UpAndRedPointManager.CheckJieYuanRedPoint();

        UIManager.CloseUI(409);
        UIManager.CloseUI(410);
        UIManager.CloseUI(411);
    }

}
