/*
 * Opens ChangeMenPaiEndUI when the change-MenPai reply arrives, handing the reply's MenPai value
 * through ShowUI to ChangeMenPaiEndUILogic.OnShowUI; nothing is stored locally.
 */
using Lidgren.Network;

using Shark;
using UnityEngine;
using Games.GlobeDefine;

public class GC_ChangeMenPai_RetHandler
{

    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_ChangeMenPai_Ret rsp = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_ChangeMenPai_Ret;
        if (rsp == null)
        {
            return;
        }        
        UIManager.ShowUI(UIInfo.ChangeMenPaiEndUI, ChangeMenPaiEndUILogic.OnShowUI, rsp.MenPai);
    } 
}
