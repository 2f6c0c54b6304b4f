/*
 * EEditDecl is the single command member, with value zero.
 */
namespace Shark
{
    public enum GuildControlCmd
    {
        EEditDecl = 0,
    }
}
