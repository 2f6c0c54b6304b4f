/*
 * Applies the server's answer to a PK mode change. On OR_OK it stores PkModelId in the enter-scene
 * cache, fires the PK mode change event and shows a success tip unless told not to.
 * OR_IN_OTHER_COUNTRY and every other result only show their matching tip.
 */
using Shark;
using DataCenter;

internal class GC_ChangePkModelHandler
{
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_ChangePkModel domainMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_ChangePkModel;
        if (domainMsg == null)
        {
            return;
        }

        if (domainMsg.Result == (int)OperateResult.OR_OK)
        {
            GameManager.gameManager.PlayerDataPool.EnterSceneCache.PkModelId = domainMsg.PkModelId;
            CEventManager.Instance.FireEvent(EEventType.ET_OnPropChange_PkMode);

            // The success tip is skipped only when IsNoTips is both specified and true.
            if (!domainMsg.IsNoTipsSpecified || !domainMsg.IsNoTips)
            {
                MessageTipManager.ShowTips((int)EChangePkModelRes.ECPM_Succ);
            }
        }
        else if (domainMsg.Result == (int)OperateResult.OR_IN_OTHER_COUNTRY)
        {
            MessageTipManager.ShowTips((int)EChangePkModelRes.ECPM_InOtherCountry);
        }   
        else
        {
            MessageTipManager.ShowTips((int)EChangePkModelRes.ECPM_Unknown);
        }
    }
}
