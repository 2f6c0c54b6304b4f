/*
 * Three invest event results numbered 0 to 2 in order.
 */
namespace Shark
{
    public enum EventReturnEnum
    {
        YuanBaoInvestEvent_DrawInvestPayback = 0,
        YuanBaoInvestEvent_RecInvest = 1,
        YuanBaoInvestEvent_EnlargeYuanBaoInvest = 2,
    }
}
