/*
 * Carries one billing order: its id, channel type and channel parameter string. All three are set
 * by the constructor and stay writable afterwards.
 */
namespace ObteLix.GameManager.BillingManager
{
    /// <summary>
    /// 计费信息
    /// </summary>
    public class BillingUnit
    {
        public BillingUnit(long lOrderId, int nChannelType, string channelParams)
        {
            OrderId = lOrderId;
            ChannelType = nChannelType;
            ChannelParams = channelParams;
        }

        public long OrderId { get; set; }                // 计费id
        public int ChannelType { get; set; }             // 计费类型
        public string ChannelParams { get; set; }        // 计费参数
    }
}
