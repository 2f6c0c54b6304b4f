/*
 * Updates one avatar unit in the player's avatar data from the reply and fires
 * ET_RefreshAvatarList. It then reruns the full up and red point check.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Scene;
using Games.Item;
using Lidgren.Network;
namespace Shark
{ 
    public class GC_UpdateAvatarUnitHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateAvatarUnit _msg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateAvatarUnit;
            if (_msg == null) return;

            GameManager.gameManager.PlayerDataPool.AvatarData.UpdateAvatarUnit(_msg.AvatarUnit);
            CEventManager.Instance.FireEvent(EEventType.ET_RefreshAvatarList);
            GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
        }
    }
}
