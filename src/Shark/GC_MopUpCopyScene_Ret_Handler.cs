/*
 * On a mop-up reply, fires ET_FreshBgBG and then opens the copy scene reward result UI.
 */
using UnityEngine; 
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Scene;
using Games.Item;
using Lidgren.Network;
namespace Shark
{ 
    public class GC_MopUpCopyScene_Ret_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_MopUpCopyScene_Ret mopUpRetMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_MopUpCopyScene_Ret;
            if (mopUpRetMsg == null) return;
            CEventManager.Instance.FireEvent(EEventType.ET_FreshBgBG);
            // The reply is sent with ET_MopUpCopySceneSuccess only from the callback given to
            // ShowUI, so that event depends on UIManager calling the callback.
            UIManager.ShowUI(UIInfo.CopySceneRewardResultUI, delegate(bool bSync, object[] vParams)
                {
                    CEventManager.Instance.FireEvent(EEventType.ET_MopUpCopySceneSuccess, mopUpRetMsg);
                });
        }
    }
}
