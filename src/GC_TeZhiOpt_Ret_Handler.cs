/*
 * Applies a TeZhi operation result chosen by the message Type: wear, unwear or strengthen update.
 * Each case updates XingHunData first and fires its own events. The strengthen-data and
 * consume-success events then fire for every message, including one with an unrecognised Type.
 */
using Lidgren.Network;
using Shark;
using System;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

public class GC_TeZhiOpt_Ret_Handler
{
    /// <summary>
    /// Type values the server uses to name the operation.
    /// </summary>
    private const int TypeWearTeZhi = 0;
    private const int TypeUnWearTeZhi = 1;
    private const int TypeUpdateTeZhiStrengthen = 2;

    public static void Execute(object msg, NetConnection conn)
    {
        GC_SearchFriend_Ret.GC_TeZhiOpt_Ret vMsg = msg as GC_SearchFriend_Ret.GC_TeZhiOpt_Ret;
        if (vMsg == null)
            return;
        switch (vMsg.Type)
        {
            case TypeWearTeZhi:
                // Wearing passes the item the server reports as displaced, so it can be handled in
                // the same update.
                GameManager.gameManager.PlayerDataPool.XingHunData.UpateTeZhiEquip(vMsg.TeZhiItem, true, vMsg.RemoveTeZhiItem);
                CEventManager.Instance.FireEvent(EEventType.XingJiangOnOffDelOpt);
                CEventManager.Instance.FireEvent(EEventType.XingJiangEquipSignUp);
                break;
            case TypeUnWearTeZhi:
                // Unwearing has no displaced item, so null is passed.
                GameManager.gameManager.PlayerDataPool.XingHunData.UpateTeZhiEquip(vMsg.TeZhiItem, false, null);
                CEventManager.Instance.FireEvent(EEventType.XingJiangOnOffDelOpt);
                CEventManager.Instance.FireEvent(EEventType.XingJiangEquipSignUp);
                break;
            case TypeUpdateTeZhiStrengthen:
                // Strengthening changes only the strengthen data; the equipped set is left alone.
                GameManager.gameManager.PlayerDataPool.XingHunData.UpdateTeZhiStrengthData(vMsg.StrengthenData);
                CEventManager.Instance.FireEvent(EEventType.XingJiangEquipSignUp);
                // The strengthen data goes with the event so listeners need not read it back.
                CEventManager.Instance.FireEvent(EEventType.TeZhiStrengthenSucc, vMsg.StrengthenData);
                break;
        }
        // These two events fire after the switch even when no case matched.
        CEventManager.Instance.FireEvent(EEventType.UpdateTeZhiStrengthData);
        CEventManager.Instance.FireEvent(EEventType.ReturnGConsumSucc);
    }
}
