/*
 * Writes the levelled ShengLing unit into PetData and fires a type-specific level-up event,
 * followed by the general change and property events.
 */
using System;
using Lidgren.Network;
using Shark;
using static Shark.GC_DispatchEventList;
using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

public class GC_ShengLingLevelUp_Ret_Handler
{
    public static void Execute(System.Object msg, NetConnection conn)
    {
        GC_ShengLingLevelUp_Ret vMsg = msg as GC_ShengLingLevelUp_Ret;
        if (vMsg == null)
        {
            return;
        }

        GameManager.gameManager.PlayerDataPool.PetData.UpdateShengLing(vMsg.Unit);
        // Type picks the event: PetShengLing fires OnLevelUpShengLing and PetMountShengLing fires
        // OnLevelUpMountShengLing. Any other value fires neither, though the data update and the
        // two general events still run.
        switch (vMsg.Type)
        {
            case (int)ShengLingLevelType.PetShengLing:
                CEventManager.Instance.FireEvent<SMDShengLingUnit>(EEventType.OnLevelUpShengLing, vMsg.Unit);
                break;
            case (int)ShengLingLevelType.PetMountShengLing:
                CEventManager.Instance.FireEvent<SMDShengLingUnit>(EEventType.OnLevelUpMountShengLing, vMsg.Unit);
                break;
        }

        CEventManager.Instance.FireEvent(EEventType.OnShengLingChange);
        CEventManager.Instance.FireEvent(EEventType.OnShengLingPropertyChange);
    }

}
