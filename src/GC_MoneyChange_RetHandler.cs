/*
 * Reports whether a money change succeeded by firing ReleaseMoneyResult with the reply's Succ
 * flag.
 */
using Shark;
using Lidgren.Network;
using UnityEngine;

class GC_MoneyChange_RetHandler
{
    static public void Execute(object msg, NetConnection conn)
    {
        Shark.GC_DispatchEventList.GC_MoneyChange_Ret rec = msg as Shark.GC_DispatchEventList.GC_MoneyChange_Ret;

        if(rec == null)
            return;

        CEventManager.Instance.FireEvent<bool>(EEventType.ReleaseMoneyResult, rec.Succ);
    }
}
