/*
 * Holds one compile-time integer constant, EMSI_TongGong, whose value is zero.
 */
namespace Shark
{
    public static class EMetaSoulId
    {
        public const int EMSI_TongGong = 0;
    }
}
