/*
 * Applies a PeiShi change chosen by OptType, which is compared against TaskConect values. Add
 * stores the new unit under its ID, while activation and removal act on the ID alone. Each case
 * shows its own tip, and an unmatched type does nothing.
 */
using Lidgren.Network;
using Shark;
using UnityEngine;
using Games.Item;
public class GC_PeiShi_Ret_Handler
{
    public static void Execute( object msg, NetConnection conn )
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_PeiShi_Ret re = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_PeiShi_Ret;
        if (re == null)
        {
            return;
        }

        switch (re.OptType)
        {
            //新增
            case (int)TaskConect.emConect_Add:
                // Only the add case reads PeiShiUnit from the message; the other two never touch
                // it.
                GameManager.gameManager.PlayerDataPool.PeiShiData.OnAddPeiShiUnit(re.ID, re.PeiShiUnit);
                MessageTipManager.ShowTips(8104);
                break;
            //激活
            case (int)TaskConect.emConect_Avtivity:
                GameManager.gameManager.PlayerDataPool.PeiShiData.OnChangePeiShiUnit(re.ID);
                MessageTipManager.ShowTips(8105);
                break;
            //卸载
            case (int)TaskConect.emConect_Remove:
                GameManager.gameManager.PlayerDataPool.PeiShiData.OnDischargePeiShiUnit(re.ID);
                MessageTipManager.ShowTips(8106);
                break;
        }
    }
}
