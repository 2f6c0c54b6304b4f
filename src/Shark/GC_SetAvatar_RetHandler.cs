/*
 * Updates the fitting manager with the fitting type and id from the reply. It then fires the
 * avatar equip and avatar list refresh events and shows a tip, in that order.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Scene;
using Games.Item;
using Lidgren.Network;
namespace Shark
{ 
    public class GC_SetAvatar_RetHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_SetAvatar_Ret _msg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_SetAvatar_Ret;
            if (_msg == null) return;

            // The int FittingType is cast to EFittingType here, but the event below receives the
            // raw int.
            Singleton<FittingManager>.Instance.UpdateFittingId((EFittingType)_msg.FittingType, _msg.FittingId);

            CEventManager.Instance.FireEvent(EEventType.ET_RefreshAvatarEquipState, _msg.FittingType, _msg.FittingId);
            CEventManager.Instance.FireEvent(EEventType.ET_RefreshAvatarList);
            MessageTipManager.ShowTips(8804);
        }
    }
}
