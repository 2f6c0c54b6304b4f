/*
 * Handles the result of opening HunGe. Type 2 only shows dictionary string 98112 and returns. Any
 * other Type fires FoldHuentian(false), applies the returned experience if it was sent, then fires
 * UpdateSHuben and TansuoResultHun.
 */
using Shark;


public class GC_OpenHunGe_RetHandler
{
	public static void Execute(object msg, Lidgren.Network.NetConnection conn)
	{
	    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenHunGe_Ret gC_OpenHunGe_Ret;
		if ((gC_OpenHunGe_Ret = (msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenHunGe_Ret)) != null)
		{
            if (gC_OpenHunGe_Ret.Type == 2)
            {
                MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{98112}"));
                return;
            }
			CEventManager.Instance.FireEvent<bool>(EEventType.FoldHuentian, false);
			
            // CurExp is written before UIRefreshExpBar so the bar receives the new value together
            // with MaxExp. PlayerLevelUp then fires without a level check in this handler.
            if (gC_OpenHunGe_Ret.nExpSpecified)
            {
                GameManager.gameManager.PlayerDataPool.AttrData.CurExp = gC_OpenHunGe_Ret.nExp;
                CEventManager.Instance.FireEvent<long, long>(EEventType.UIRefreshExpBar, GameManager.gameManager.PlayerDataPool.AttrData.CurExp, GameManager.gameManager.PlayerDataPool.AttrData.MaxExp);
                CEventManager.Instance.FireEvent(EEventType.PlayerLevelUp);
            }

            CEventManager.Instance.FireEvent(EEventType.UpdateSHuben);
			
			CEventManager.Instance.FireEvent(EEventType.TansuoResultHun);
		}
	}
}
