/*
 * Shows a server alert both as a system chat line and in the PvP alert tip panel with type
 * EAT_TooPurple. When an attacker object id is given, it then makes the main player select that
 * character as target.
 */
using Shark;
using DataCenter;

internal class GC_ShowAlertTip_Handler
{
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_ShowAlertTip domainMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_ShowAlertTip;
        if (domainMsg == null)
        {
            return;
        }

        string alertTip = domainMsg.content;

        string alertTipTitle = StrDictionary.GetClientDictionaryString("#{1672014}");

        GameManager.gameManager.ChatManager.AddLocalChat(EChannalType.System, alertTip, alertTipTitle);

        // The text reaches the panel through ET_RefreshAlertTip, fired from the load callback that
        // captures alertTip.
        UIManager.ShowUI(UIInfo.PvPAlertTip, (bSync, vParams) =>
            {
                CEventManager.Instance.FireEvent<int, string>(EEventType.ET_RefreshAlertTip, (int)EAlertTipType.EAT_TooPurple, alertTip);
            });

        if (domainMsg.attackerObjIdSpecified)
        {
            Games.LogicObj.Obj_Character obj = Singleton<ObjManager>.Instance.FindObjCharacterInScene(domainMsg.attackerObjId);
            Singleton<ObjManager>.Instance.MainPlayer.OnSelectTarget(obj);
        }
    }
}
