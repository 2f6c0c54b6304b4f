/*
 * Type 2 shows dictionary string 98112 and returns. Any other Type fires EndTanBaoMinging(false),
 * TansuoResultMing and UpdateSHuben, in that order. No experience or other player data is stored.
 */
using Shark;

public class GC_OpenMingGe_RetHandler
{
	public static void Execute(object msg, Lidgren.Network.NetConnection conn)
	{
	    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenMingGe_Ret gC_OpenMingGe_Ret;
		if ((gC_OpenMingGe_Ret = (msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenMingGe_Ret)) != null)
        {
            if (gC_OpenMingGe_Ret.Type == 2)
            {
                MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{98112}"));
                return;
            }

            CEventManager.Instance.FireEvent<bool>(EEventType.EndTanBaoMinging, false);

            CEventManager.Instance.FireEvent(EEventType.TansuoResultMing);

            CEventManager.Instance.FireEvent(EEventType.UpdateSHuben);
		}
	}
}
