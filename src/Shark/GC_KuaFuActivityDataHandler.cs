/*
 * Applies cross-server activity data to the player's KuaFuActivityData. A reply carrying an
 * activity id sets up the activity from its id, point and end time, shows the activity view and
 * returns. Otherwise, a reply carrying a point updates the stored point and reports any gain. A
 * reply carrying neither field changes nothing.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Scene;
using Games.Item;
using Lidgren.Network;
namespace Shark
{ 
    public class GC_KuaFuActivityDataHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_KuaFuActivityData dataMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_KuaFuActivityData;
            if (dataMsg == null)
                return;
            KuaFuActivityData _kuaFuData = GameManager.gameManager.PlayerDataPool.KuaFuActivityData;
            if (dataMsg.ActivityIdSpecified)//新增新的活动数据
            {
                _kuaFuData.InitKuaFuActivityData(dataMsg.ActivityId, dataMsg.Point, dataMsg.EndTime);
                CEventManager.Instance.FireEvent(EEventType.ET_ShowKuaFuActivityView);
                return;
            }

            if (dataMsg.PointSpecified)// 跨服活动期间
            {
                // The old point is read before SetKuaFuPoint so the gain can be worked out. For
                // example, 120 before and 150 sent gives 30, which is shown in a tip; a drop or no
                // change shows no tip.
                int beforeKuaFuPoint = _kuaFuData.KuaFuPoint;
                GameManager.gameManager.PlayerDataPool.KuaFuActivityData.SetKuaFuPoint(dataMsg.Point);
                CEventManager.Instance.FireEvent(EEventType.ET_RefreshKuaFuPoint);

                int getKuaFuPoint = dataMsg.Point - beforeKuaFuPoint;

                if (getKuaFuPoint > 0)
                    MessageTipManager.ShowTips(161017, getKuaFuPoint);
            }
        }
    }
}
