/*
 * Fires a treasure place event chosen by OptType. It then always recomputes the treasure place red
 * point and pushes the result to the top bar.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Scene;
using Games.Item;
using Lidgren.Network;
namespace Shark
{ 
    public class GC_TreasurePlace_Ret_Haneler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_TreasurePlace_Ret retMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_TreasurePlace_Ret;
            if (retMsg == null) return;
            // OptType 0, 1 and 2 each fire one event. Other values fire none but still reach the
            // red point steps.
            switch (retMsg.OptType)
            {
                case 0:
                    CEventManager.Instance.FireEvent(EEventType.ET_UpdateTreasurePlace);
                    break;
                case 1:
                    CEventManager.Instance.FireEvent(EEventType.ET_RefreshTreasureState);
                    break;
                case 2 :
                    CEventManager.Instance.FireEvent(EEventType.ET_ReiseTreaseState);
                    break;
                default :
                    break;
            }
            // The result of CheckTreasurePlace sets the top red point for EFF_Hole, passed as its
            // int value, before ET_OpenTreasurePlaceRedPoint fires.
            bool isShow = GameManager.gameManager.UpAndRedPointManager.CheckTreasurePlace();
            CEventManager.Instance.FireEvent<int, bool>(EEventType.ET_SetTopRedPointFunState, (int)FuncOpen.EFunFunction.EFF_Hole, isShow);
            CEventManager.Instance.FireEvent(EEventType.ET_OpenTreasurePlaceRedPoint);
        }
    }
}
