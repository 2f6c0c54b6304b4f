/*
 * Four int tip constants numbered 0 to 3, kept in a static class rather than an enum.
 */
namespace Shark
{
    public static class ETipStringType
    {
        public const int TIP_MAX_NUMBER = 0;
        public const int TIP_CARD_SHARD_NOT_ENOUGH = 1;
        public const int TIP_CARD_NUM_ZERO = 2;
        public const int TIP_CAR_AMOUNT_MAX = 3;
    }
}
