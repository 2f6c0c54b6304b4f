/*
 * Handles the reply to buying more entries for a copy scene. A failed purchase does nothing. A
 * successful one shows a tip and fires ET_FreshBgBG. When the scene has a limit row, it also
 * refreshes the battle list button with that row.
 */
using UnityEngine; 
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Scene;
using Games.Item;
using Lidgren.Network;
namespace Shark
{ 
    public class GC_BuyCopySceneCout_Ret_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_BuyCopySceneCount_Ret buyCountMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_BuyCopySceneCount_Ret;
            if (buyCountMsg == null) return;

            if (buyCountMsg.IsSuccess)
            {
                MessageTipManager.ShowTips(24007);
                CEventManager.Instance.FireEvent(EEventType.ET_FreshBgBG);
                // The reply's CopySceneId is looked up in Tab_CopySceneLimit. If there is no row,
                // the button refresh is skipped, but the tip and the first event have already
                // fired.
                Tab_CopySceneLimit copySceneLimitData = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(buyCountMsg.CopySceneId);
                if(copySceneLimitData != null)
                {
                    CEventManager.Instance.FireEvent<Tab_CopySceneLimit>(EEventType.ET_RefreshBattleListBtn, copySceneLimitData);
                }
            }
                  
        }
    }
}
