/*
 * Records the avatar the player selected as the equipped weapon or cloth, by looking the id up in
 * Tab_PlayerSkinBase.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Scene;
using Games.Item;
using Lidgren.Network;
namespace Shark
{ 
    public class GC_SelectAvatarHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_SelectAvatar _msg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_SelectAvatar;
            if (_msg == null) return;

            //更新玩家装备的外观
            Tab_PlayerSkinBase _skinData = DataInstance<Tab_PlayerSkinBase>.Instance.GetDataById(_msg.Id);
            // If there is no skin row, or its EquipType is neither Weapon nor Cloth, nothing is
            // stored. Otherwise the same _msg.Id is written to whichever slot the row's EquipType
            // names.
            if (_skinData != null)
            {
                switch ((EAvatarType)_skinData.EquipType)
                {
                    case EAvatarType.Weapon:
                        GameManager.gameManager.PlayerDataPool.AvatarData.EquipWeaponId = _msg.Id;
                        break;
                    case EAvatarType.Cloth:
                        GameManager.gameManager.PlayerDataPool.AvatarData.EquipClothId = _msg.Id;
                        break;
                }
            }
        }
    }
}
