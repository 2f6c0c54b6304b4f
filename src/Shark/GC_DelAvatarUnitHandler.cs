/*
 * Deletes one avatar unit, selected by the reply's AvatarId, from the player's avatar data. It
 * then fires ET_RefreshAvatarList once the data has changed.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Scene;
using Games.Item;
using Lidgren.Network;
namespace Shark
{ 
    public class GC_DelAvatarUnitHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_DelAvatarUnit _msg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_DelAvatarUnit;
            if (_msg == null) return;

            GameManager.gameManager.PlayerDataPool.AvatarData.DelAvatarUnit(_msg.AvatarId);
            CEventManager.Instance.FireEvent(EEventType.ET_RefreshAvatarList);
        }
    }
}
