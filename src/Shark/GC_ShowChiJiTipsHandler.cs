/*
 * Forwards a server tip to Event_ShowChiJiChatTips as StrId plus an optional string parameter and
 * an optional integer parameter.
 */
namespace Shark
{

    using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;
    using Lidgren.Network;

    public class GC_ShowChiJiTipsHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_ShowChiJiTips msgData = msg as GC_ShowChiJiTips;
            if (msgData == null)
            {
                return;
            }
  
            // Absent parameters are passed as defaults, -1 for the integer and an empty string for
            // the text, so listeners always receive three arguments.
            int nIntParam = -1;
            if (msgData.intParamSpecified)
            {
                 nIntParam = msgData.intParam;
            }
            string strStrParam = "";
            if (msgData.StrParamSpecified)
            {
                strStrParam = msgData.StrParam;
            }
            CEventManager.Instance.FireEvent(EEventType.Event_ShowChiJiChatTips, msgData.StrId, strStrParam, nIntParam);
  
        }
    }
}
