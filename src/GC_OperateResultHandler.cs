/*
 * Looks up the operation-result id from the server message in the tips table and shows that row's
 * tip text; an unknown id or an empty tip shows nothing.
 */
using System;
using Lidgren.Network;
using Shark;

public class GC_OperateResultHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        Shark.GC_DispatchEventList.GC_OperateResult operateResult = msg as Shark.GC_DispatchEventList.GC_OperateResult;
        if (operateResult == null)
        {
            return;
        }

        Tab_OperateResultTips operateResultTips = DataInstance<Tab_OperateResultTips>.Instance.GetDataById(operateResult.OperateResultId);
        if (operateResultTips != null && !String.IsNullOrEmpty(operateResultTips.Tips))
        {
            MessageTipManager.ShowTips(operateResultTips.Tips);
        }
    }
}
