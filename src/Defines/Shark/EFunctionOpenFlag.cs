namespace Shark
{
    // Function ids (EFunctionOpenID.cs): the legendary artifact is the artifact binding, 145.
    public enum EFunctionOpenFlag
    {
        EFOF_KAIQITIANXUN_CHECK = 206,
        EFOF_CHUANQISHENQI_OPEN = EFunctionOpenId.EFunctionOpenId_High,
    }
}
