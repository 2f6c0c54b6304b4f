/*
 * Turns a reply into a SkipTransformResult event carrying an item id and a success flag. Type 1
 * sends the reply's ItemId with true. Types 2 and 3 send -1 with false, and type 3 opens UI 281
 * before firing.
 */
using Shark;

public class GC_JianBao_RetHandler
{
	public static void Execute(object msg, Lidgren.Network.NetConnection conn)
	{
	    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_JianBao_Ret gC_JianBao_Ret;
		if ((gC_JianBao_Ret = (msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_JianBao_Ret)) != null)
		{
            // Any other Type fires no event at all, so listeners waiting for a result get nothing
            // from this message.
            switch (gC_JianBao_Ret.Type)
            {
                case 1:
                    CEventManager.Instance.FireEvent<int, bool>(EEventType.SkipTransformResult, gC_JianBao_Ret.ItemId, true);
                    break;
                case 2:
                    CEventManager.Instance.FireEvent<int, bool>(EEventType.SkipTransformResult, -1, false);
                    break;
                case 3:
                    UIManager.ShowUI(281, null, new object[] { });
                    CEventManager.Instance.FireEvent<int, bool>(EEventType.SkipTransformResult, -1, false);
                    break;
                default:
                    break;
            }
		}
	}
}
