/*
 * Copies the HunLi id, both XinRen fields and the max people count from a GC_HunLiInfo into the
 * player data pool. It then fires MSG_UpdateMarrySceneInfo so listeners read the new values.
 */
using Shark;
using Lidgren.Network;
using Games.GlobeDefine;
public class GC_HunLiInfoHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_HunLiInfo ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_HunLiInfo;
        if (ret == null)
            return;
        GameManager.gameManager.PlayerDataPool.HunLiId = ret.HunLiId;
        GameManager.gameManager.PlayerDataPool.XinRen_1 = ret.XinRen_1;
        GameManager.gameManager.PlayerDataPool.XinRen_2 = ret.XinRen_2;
        GameManager.gameManager.PlayerDataPool.HunLiPeopleMaxNum = ret.MaxNum;
        CEventManager.Instance.FireEvent(EEventType.MSG_UpdateMarrySceneInfo);
    }
}
