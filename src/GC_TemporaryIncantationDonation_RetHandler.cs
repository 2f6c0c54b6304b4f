/*
 * Forwards a temporary incantation donation reply as one event carrying four values in order: the
 * result code, the incantation unit list, the exp gained and the vitality gained. It returns early
 * when the message is another type.
 */
using Lidgren.Network;
using Shark;

public class GC_TemporaryIncantationDonation_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_TemporaryIncantationDonation_Ret gC_TemporaryIncantationDonation_Ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_TemporaryIncantationDonation_Ret;
        if (gC_TemporaryIncantationDonation_Ret == null)
        {
            return;
        }

        CEventManager.Instance.FireEvent<int, System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDOpenTemporaryIncantationUI>, int, int>(EEventType.ON_GC_TemporaryIncantationDonation_Ret, gC_TemporaryIncantationDonation_Ret.Result, gC_TemporaryIncantationDonation_Ret.TemporaryIncantationUnit, gC_TemporaryIncantationDonation_Ret.GetExpNum, gC_TemporaryIncantationDonation_Ret.GetVitalityNum);
    }
}
