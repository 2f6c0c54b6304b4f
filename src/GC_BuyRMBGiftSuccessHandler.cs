/// <summary>
/// Fires ActSyncTimeLimitGifFizi when the message has the expected success type; none of the
/// message's fields are read.
/// </summary>
public class GC_BuyRMBGiftSuccessHandler
{
    public static void Execute(object msg, Lidgren.Network.NetConnection Conn)
    {
        if ((msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_BuyRMBGiftSuccess) == null)
        {
            return;
        }
        CEventManager.Instance.FireEvent(EEventType.ActSyncTimeLimitGifFizi);
    }
}
