/*
 * When claiming a dividend succeeds, it sets the player's shared guild red count to zero; the
 * result event then fires for every code.
 */
using Lidgren.Network;
using Shark;

public class GC_GetDividend_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_GetDividend_Ret gC_GetDividend_Ret = msg as GC_DispatchEventList.GC_GetDividend_Ret;
        if (gC_GetDividend_Ret == null)
        {
            return;
        }
        if (gC_GetDividend_Ret.Result == 0)
        {
            GameManager.gameManager.GuildManager.SetPersonalGuildSharedRedNum(0);
        }
        CEventManager.Instance.FireEvent<int>(EEventType.ON_GC_GetDividend_Ret, gC_GetDividend_Ret.Result);
    }
}
