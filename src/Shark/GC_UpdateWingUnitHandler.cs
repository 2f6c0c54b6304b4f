/*
 * Applies an updated wing unit by replacing it in the wing data, marking its id as a newly gained
 * avatar and refreshing red points. It then shows tip 8832 with the wing's name when the unit's
 * transmog table row has unlock type 1.
 */
using UnityEngine;
using Games.Events;
using Games.GlobeDefine;
using Games.LogicObj;
using Shark;
using Games.Item;
using Games;
namespace Shark
{
    class GC_UpdateWingUnitHandler
    {
        public static void Execute(object msg, Lidgren.Network.NetConnection conn)
        {
            var rsp = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateWingUnit;
            if (rsp == null)
                return;

            PlayerData tempPlayerDataPool = GameManager.gameManager.PlayerDataPool;
            if (tempPlayerDataPool == null)
                return;

            tempPlayerDataPool.WingData.UpdateWingUnit(rsp.WingUnit);
            tempPlayerDataPool.AvatarData.AddGetNewAvatar(rsp.WingUnit.Id);

            GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();

            Tab_WingTransmog wingTeb = DataInstance<Tab_WingTransmog>.Instance.GetDataById(rsp.WingUnit.Id);
            // A wing id missing from the transmog table only skips the tip, because the data
            // updates above have already happened.
            if (wingTeb != null)
            {
                if (wingTeb.UnlockType == 1)
                    MessageTipManager.ShowTips(8832, wingTeb.Name);
            }
        }
    }
}
