/*
 * Records a newly learned ZhenFa id from the server in the player's ZhenFaData, then fires
 * FireZhenfaUpdateEvent so listeners refresh. Nothing happens if the message is of another type or
 * ZhenFaData is null.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Lidgren.Network;
using Shark;

internal class GC_LearnNewZhenFa_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_LearnNewZhenFa_Ret ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_LearnNewZhenFa_Ret;
        if (ret != null)
        {
            ZhenFaData zhenFaData = GameManager.gameManager.PlayerDataPool.ZhenFaData;
            if (zhenFaData != null)
            {
                zhenFaData.LearnNewZhenFa(ret.ZhenFaId);
                CEventManager.Instance.FireEvent(EEventType.FireZhenfaUpdateEvent);
            }
        }
    }
}
