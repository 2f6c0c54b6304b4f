/*
 * Adds the unlocked ShengLing unit to PetData, then fires OnUnLockShengLing with that unit,
 * followed by OnShengLingChange and OnShengLingPropertyChange, so listeners of the general events
 * find it already stored.
 */
using System;
using Lidgren.Network;
using Shark;
using static Shark.GC_DispatchEventList;
using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;


public class GC_ShengLingUnLock_Handler
{
    public static void Execute(System.Object msg, NetConnection conn)
    {
        GC_ShengLingUnLock vMsg = msg as GC_ShengLingUnLock;
        if (vMsg == null)
        {
            return;
        }

        GameManager.gameManager.PlayerDataPool.PetData.AddShengLing(vMsg.Unit);
        CEventManager.Instance.FireEvent<SMDShengLingUnit>(EEventType.OnUnLockShengLing, vMsg.Unit);
        CEventManager.Instance.FireEvent(EEventType.OnShengLingChange);
        CEventManager.Instance.FireEvent(EEventType.OnShengLingPropertyChange);
    }

}
