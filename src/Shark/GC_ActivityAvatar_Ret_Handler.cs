/*
 * Applies a server reply about the activity avatar. The reply is first stored in the player data
 * pool, and the old and current avatar ids are then read back from that pool to swap the main
 * player's shown avatar. The reply's Type picks what follows: type 0 fires an item-shortage event;
 * types 1 and 3 hide the old avatar, show the current one and fire their own event; type 2 only
 * hides and fires an expiry event; type 5 sets a red point flag. Type 4, and any value outside 0
 * to 5, changes nothing beyond the stored data.
 */
using System;
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Scene;
using Games.Item;
using Lidgren.Network;
namespace Shark
{ 
    public class GC_ActivityAvatar_Ret_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_ActivityAvatar_Ret retMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_ActivityAvatar_Ret;
            if (retMsg == null)
                return;

            // This must run before the switch, because the branches that swap avatars read
            // OldAvatarId and CurActiveActivityAvatarId from the data this call fills.
            GameManager.gameManager.PlayerDataPool.FillActivityAvatarData(retMsg);

            // This uses integer division and then subtracts one. A ChangeJobId of 23 gives 23 / 10
            // = 2, then 1, and any ChangeJobId below 10 gives -1. The result goes unchanged to
            // both the hide and the show calls.
            int _skillCurIndex = GameManager.gameManager.PlayerDataPool.ChangeJobId / 10 - 1;


            switch (retMsg.Type)
            {
                case 4:
                    break;
                case 0://对应的物品个数不足
                    CEventManager.Instance.FireEvent(EEventType.ET_ActivityAvatarItemLackOfState);
                    break;
                case 1://活动时装启用成功
                    // Hide runs before show, so the old avatar is taken off before the current one
                    // is put on; type 3 repeats the same pair.
                    Singleton<ObjManager>.Instance.MainPlayer.HideActivityAvatar(GameManager.gameManager.PlayerDataPool.ActivityAvatarData.OldAvatarId, _skillCurIndex);
                    Singleton<ObjManager>.Instance.MainPlayer.ShowAvtivityAvatar(GameManager.gameManager.PlayerDataPool.ActivityAvatarData.CurActiveActivityAvatarId, _skillCurIndex);
                    CEventManager.Instance.FireEvent(EEventType.ET_ActivityAvatarOpenState);
                    break;
                case 2://活动时装到期
                    Singleton<ObjManager>.Instance.MainPlayer.HideActivityAvatar(GameManager.gameManager.PlayerDataPool.ActivityAvatarData.OldAvatarId, _skillCurIndex);
                    
                    CEventManager.Instance.FireEvent(EEventType.ET_ActivityAvatarOverdueState);
                    break;
                case 3://活动时装启用时间刷新
                    Singleton<ObjManager>.Instance.MainPlayer.HideActivityAvatar(GameManager.gameManager.PlayerDataPool.ActivityAvatarData.OldAvatarId, _skillCurIndex);
                    Singleton<ObjManager>.Instance.MainPlayer.ShowAvtivityAvatar(GameManager.gameManager.PlayerDataPool.ActivityAvatarData.CurActiveActivityAvatarId, _skillCurIndex);

                    CEventManager.Instance.FireEvent(EEventType.ET_ActivityAvatarOnTimeState);
                    break;
                case 5:
                    // This only sets the flag; no event is fired from this case.
                    GameManager.gameManager.PlayerDataPool.ActivityAvatarData.OpenSystenRedPoint = true;
                    break;
                   

            }
        }
    }
}
