/*
 * Loads XingHun data from the message and fires the XingHun refresh events. It then reports a
 * level-up result when one is present, and opens the new-star-soul window when a valid unlock Id
 * arrives.
 */
using Lidgren.Network;
using Shark;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

public class GC_SyncXingHunLevelUpDataHandler
{
    /// <summary>
    /// UI Id passed to UIManager.ShowUI for the new star-soul window.
    /// </summary>
    private const int GetNewStarSoulUIId = 441;

    public static void Execute(object msg, NetConnection conn)
    {
        GC_SearchFriend_Ret.GC_SyncXingHunLevelUpData vMsg = msg as GC_SearchFriend_Ret.GC_SyncXingHunLevelUpData;
        if (vMsg == null)
            return;
        // Data is filled before any event fires, so every listener reads the new state.
        GameManager.gameManager.PlayerDataPool.XingHunData.FillXingHunData(vMsg.vData);
        CEventManager.Instance.FireEvent(EEventType.ExpLimitInfo);
        CEventManager.Instance.FireEvent(EEventType.XingHunInfo);
        CEventManager.Instance.FireEvent(EEventType.XingHunMaterialInfo);
        CEventManager.Instance.FireEvent(EEventType.ExItemsNotify);
        // The level-up event fires only when IsLevelUp is present, and it carries the flag's
        // value.
        if (vMsg.IsLevelUpSpecified)
            CEventManager.Instance.FireEvent(EEventType.XingHunLevelUpRet, vMsg.IsLevelUp);
        // The unlock Id must exist in Tab_XingHunUnitBase, so an unknown Id opens nothing. The
        // show callback ignores bSucc, and it always fires ShowGetNewStarSoul with the Id and an
        // empty close delegate.
        if (vMsg.UnLockIdSpecified && DataInstance<Tab_XingHunUnitBase>.Instance.GetDataById(vMsg.UnLockId) != null)
            UIManager.ShowUI(GetNewStarSoulUIId, (bool bSucc, object[] param) => { CEventManager.Instance.FireEvent(EEventType.ShowGetNewStarSoul, vMsg.UnLockId, (GetNewStarSoulUILogic.VoidDel)(() => { })); });
    }
}
