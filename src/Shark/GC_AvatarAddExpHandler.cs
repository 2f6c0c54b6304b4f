/*
 * Stores the avatar level and experience sent by the server and fires a combat value refresh. It
 * also shows the level-up label when the level went up.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Scene;
using Games.Item;
using Lidgren.Network;
namespace Shark
{ 
    public class GC_AvatarAddExpHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_AvatarAddExp _msg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_AvatarAddExp;

            if (_msg == null) return;

            // This is read before SetLevelAndExp so the comparison below can detect a rise. For
            // example, level 4 before and 5 after opens the label, while 5 before and 5 after does
            // not.
            int beforeLevel = GameManager.gameManager.PlayerDataPool.AvatarData.AvatarLevel;

            GameManager.gameManager.PlayerDataPool.AvatarData.SetLevelAndExp(_msg.Level, _msg.Exp);

            // The flag is true only when IsDecompose was both sent and true; a field that was not
            // sent counts as false.
            CEventManager.Instance.FireEvent(EEventType.ET_RefreshAvatarCombatValue, _msg.IsDecomposeSpecified == true && _msg.IsDecompose == true);


            if(beforeLevel < GameManager.gameManager.PlayerDataPool.AvatarData.AvatarLevel)
            {
                UIManager.ShowUI(UIInfo.LevelUpLabelUI, new UIManager.OnOpenUIDelegate(LevelUpLabelLogic.OnShowUI), true);
            }
        }
    }
}
