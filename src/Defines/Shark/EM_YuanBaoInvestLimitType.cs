/*
 * Lists three YuanBao invest limit kinds, numbered 0 to 2.
 */
namespace Shark
{
    public enum EM_YuanBaoInvestLimitType
    {
        YBILT_Level = 0,
        YBILT_Invest_Open_Level = 1,
        YBILT_Fes_Invest = 2,
    }
}
