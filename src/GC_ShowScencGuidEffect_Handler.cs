/*
 * Shows the scene guide effects whose IDs the message lists. It passes the whole list to
 * GameManager.ShowSceneEffect and skips the call when the list is empty.
 */
using Shark;
using Lidgren.Network;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

/// <summary>
/// 显示新手引导特效
/// </summary>
public class GC_ShowScencGuidEffect_Handler  {
    public static void Execute(object msg, NetConnection conn) {
        GC_SearchFriend_Ret.GC_ShowScencGuidEffect vMsg = msg as GC_SearchFriend_Ret.GC_ShowScencGuidEffect;
        if (vMsg == null)
            return;

        if (vMsg.EffectIds.Count > 0)
        {
            GameManager.gameManager.ShowSceneEffect(vMsg.EffectIds);
        }
    }
}
