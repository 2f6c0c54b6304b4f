/*
 * Holds three store constants as integers, valued 0, 1 and 2.
 */
namespace Shark
{
    public static class ConstStore
    {
        public const int StoreID_YuanBao = 0;
        public const int Store_YuanBao_Recharge = 1;
        public const int Store_YuanBao_BindYuanBao = 2;
    }
}
