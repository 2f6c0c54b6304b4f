/*
 * Declares one YuanBao invest type, YBIT_Main, at value 0.
 */
namespace Shark
{
    public enum EM_YuanBaoInvestType
    {
        YBIT_Main = 0,
    }
}
