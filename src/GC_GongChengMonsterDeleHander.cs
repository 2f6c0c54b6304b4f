using Shark.Net;
using GameFramework;
using Shark;
using GameFramework.Event;
using Games.ActBoard;
using Shark.Log;
using Games.LogicObj;
using Games.GlobeDefine;
using Lidgren.Network;
using Shark.Tab;

public class GC_GongChengMonsterDeleHander
{
    public static void Execute(object msg, NetConnection conn)
    {
        if (!(msg is Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_GongChengMonsterDele))
        {
            return;
        }
        // A monster deletion wipes all QianFaMoKu data, then listeners redraw from the now empty
        // state.
        GameManager.gameManager.PlayerDataPool.QianFaMoKuData.Clear();
        CEventManager.Instance.FireEvent(EEventType.OnRefreshGongChengData);
    }
}
