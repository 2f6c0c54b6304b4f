/// <summary>
/// Money type ids as int constants, where several names alias one id. MT_Coin equals MT_UnBindGold
/// (0), DIzuan and Yunbao both equal 1, and BindGold and BindYuanBao equal 21.
/// </summary>
public static class EMoneyType
{
    public const int MT_UnBindGold = 0;
    public const int MT_Coin = MT_UnBindGold;
    public const int MT_UnBindMallCoin = 1;
    public const int DIzuan = MT_UnBindMallCoin;
    public const int Yunbao = MT_UnBindMallCoin;
    public const int BindCash = 6;
    public const int MT_BindGold = 21;
    public const int BindGold = MT_BindGold;
    public const int BindYuanBao = MT_BindGold;
    public const int HuLingGong = 28;
    public const int HuLingYu = 29;
}
