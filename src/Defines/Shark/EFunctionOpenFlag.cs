namespace Shark
{
    public enum EFunctionOpenFlag
    {
        EFOF_KAIQITIANXUN_CHECK = 0,
        EFOF_CHUANQISHENQI_OPEN = 1,
    }
}
