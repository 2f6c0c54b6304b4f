namespace Shark
{
    public enum EFunctionOpenId
    {
        EFunctionOpenId_YvFu = 0,
        EFunctionOpenId_Welfare = 1,
        EFunctionOpenId_Wish = 2,
        EFunctionOpenId_WishXinghun = 3,
        EFunctionOpenId_FanChaoXunBao = 4,
        EFunctionOpenID_ShenWangLiLian = 5,
        EFunctionOpenId_High = 6,
    }
}
