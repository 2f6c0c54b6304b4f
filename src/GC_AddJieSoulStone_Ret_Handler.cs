/*
 * Adds the returned JieSoulStone unit (Id, Level) to JieSoulStoneData, then fires
 * OnSoulStoneDataChange, rechecks the JieYuan red point and shows tip 2550; the data update comes
 * first so listeners read the new unit.
 */
using System;
using Lidgren.Network;
using Shark;
using static Shark.GC_DispatchEventList;


internal class GC_AddJieSoulStone_Ret_Handler
{
    public static void Execute(System.Object msg, NetConnection conn)
    {
        GC_SearchFriend_Ret.GC_AddJieSoulStone_Ret vMsg = msg as GC_SearchFriend_Ret.GC_AddJieSoulStone_Ret;
        if (vMsg == null)
        {
            return;
        }

        GameManager.gameManager.PlayerDataPool.JieSoulStoneData.AddJieSoulStoneUnit(vMsg.Id, vMsg.Level);
        CEventManager.Instance.FireEvent(EEventType.OnSoulStoneDataChange);
        GameManager.gameManager.UpAndRedPointManager.CheckJieYuanRedPoint();
        MessageTipManager.ShowTips(2550);
    }
}
