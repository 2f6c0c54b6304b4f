/*
 * Two announcement kinds: Create is 0 and Share is 1.
 */
namespace Shark
{
    public enum GuildLuckyPacketAnnouncement
    {
        Create = 0,
        Share = 1,
    }
}
