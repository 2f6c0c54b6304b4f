/*
 * gatTotem is the only member and equals zero.
 */
namespace Shark
{
    public enum GuildActivityType
    {
        gatTotem = 0,
    }
}
