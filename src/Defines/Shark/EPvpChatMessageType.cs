/*
 * EPT_PvP is the only member, zero, and the enum default.
 */
namespace Shark
{
    public enum EPvpChatMessageType
    {
        EPT_PvP = 0,
    }
}
