/*
 * Selects or unselects a ShenShou by Id, then refreshes the selection UI and red points. An
 * unselect requires IsUnSelect to be both present and true; anything else counts as a select.
 */
using Shark;
using Lidgren.Network;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

/// <summary>
/// 选择神兽
/// </summary>
public class GC_SelectShenShou_RetHandler  {
    public static void Execute(object msg, NetConnection conn) {
        GC_SearchFriend_Ret.GC_SelectShenShou_Ret vResponse = msg as GC_SearchFriend_Ret.GC_SelectShenShou_Ret;
        if (vResponse == null)
            return;
        if (vResponse.IsUnSelectSpecified && vResponse.IsUnSelect) {
            GameManager.gameManager.PlayerDataPool.ShenShouData.UnSelectShenShou(vResponse.Id);
        } else {
            GameManager.gameManager.PlayerDataPool.ShenShouData.SelectShenShou(vResponse.Id);
        }
        // The events fire after the data change and carry no arguments, so listeners must read the
        // state from ShenShouData.
        CEventManager.Instance.FireEvent(EEventType.ShenShou_Select_Update);
        GameManager.gameManager.UpAndRedPointManager.CheckShenShou();
        CEventManager.Instance.FireEvent(EEventType.Event_DayActivityData_Change);
    }
}
