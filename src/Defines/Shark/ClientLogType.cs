/*
 * Holds two integer client log codes: Action_FlyIdle 0 and Action_Fly 1.
 */
namespace Shark
{
    public static class ClientLogType
    {
        public const int Action_FlyIdle = 0;
        public const int Action_Fly = 1;
    }
}
