/*
 * Stores the ShenShou selection count sent by the server. It then notifies the selection UI and
 * re-evaluates the ShenShou and daily-activity red points.
 */
using Shark;
using Lidgren.Network;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

/// <summary>
/// 增加神兽选择次数返回
/// </summary>
public class GC_AddShenShouSelectCount_RetHandler  {
    public static void Execute(object msg, NetConnection conn) {
        GC_SearchFriend_Ret.GC_AddShenShouSelectCount_Ret vResponse = msg as GC_SearchFriend_Ret.GC_AddShenShouSelectCount_Ret;
        if (vResponse == null)
            return;
        // The server value replaces the local count outright instead of being added to it, so a
        // repeated message gives the same result.
        GameManager.gameManager.PlayerDataPool.ShenShouData.ShenShouSelectCount = vResponse.Count;
        CEventManager.Instance.FireEvent(EEventType.ShenShou_Add_SelectCount_Update);
        GameManager.gameManager.UpAndRedPointManager.CheckShenShou();
        CEventManager.Instance.FireEvent(EEventType.Event_DayActivityData_Change);
    }
}
