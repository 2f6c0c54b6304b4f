public static class EMoneyType
{
    public const int MT_UnBindMallCoin = 0;
    public const int MT_BindGold = 1;
    public const int BindGold = MT_BindGold;
    public const int MT_UnBindGold = 2;
    public const int DIzuan = 3;
    public const int BindYuanBao = 4;
    public const int Yunbao = 5;
    public const int BindCash = 6;
    public const int HuLingGong = 7;
    public const int HuLingYu = 8;
    public const int MT_Coin = 9;
}
