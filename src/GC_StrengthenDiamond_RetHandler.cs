/*
 * Stores the new strengthen level in the inlay slot indexed directly by EquipPoint, then fires
 * UpgradeInlayCiphRet and RefreshInlayLst. The level is written first, so both events follow the
 * update.
 */
using Shark;


public class GC_StrengthenDiamond_RetHandler
{
    public static void Execute(object msg, Lidgren.Network.NetConnection Conn)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_StrengthenDiamond_Ret gC_StrengthenDiamond_Ret;
        if ((gC_StrengthenDiamond_Ret = (msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_StrengthenDiamond_Ret)) == null)
            return;

        GameManager.gameManager.PlayerDataPool.InlayData.m_Data[gC_StrengthenDiamond_Ret.EquipPoint].StrengthenLvl = gC_StrengthenDiamond_Ret.Lvl;

        CEventManager.Instance.FireEvent(EEventType.UpgradeInlayCiphRet);

        CEventManager.Instance.FireEvent(EEventType.RefreshInlayLst);
    }
}
