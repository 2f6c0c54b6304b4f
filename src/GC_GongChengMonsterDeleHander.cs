/*
 * Clears all QianFaMoKu data whatever the message holds, then fires a refresh so GongCheng
 * listeners see the empty state.
 */
using Shark;
using Games.LogicObj;
using Games.GlobeDefine;
using Lidgren.Network;

public class GC_GongChengMonsterDeleHander
{
    public static void Execute(object msg, NetConnection conn)
    {
        if (!(msg is Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_GongChengMonsterDele))
        {
            return;
        }
        GameManager.gameManager.PlayerDataPool.QianFaMoKuData.Clear();
        CEventManager.Instance.FireEvent(EEventType.OnRefreshGongChengData);
    }
}
