/*
 * Player constants; MINUTE_SECOND holds the 60 seconds in a minute.
 */
namespace Shark
{
    public static class PlayerConstants
    {
        public const int MINUTE_SECOND = 60;
    }
}
