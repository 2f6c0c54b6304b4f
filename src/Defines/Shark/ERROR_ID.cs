/*
 * A static class holding three int error ids: 0, 1 and 2.
 */
namespace Shark
{
    public static class ERROR_ID
    {
        public const int BW_ACTIVE_FAILED = 0;
        public const int BWE_BLOOD_FLY = 1;
        public const int BWE_BLOOD_TEAM = 2;
    }
}
