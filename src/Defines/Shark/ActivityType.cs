/*
 * Declares four activity kinds valued 0 to 3; the name suffixes do not match the values.
 */
namespace Shark
{
    public enum ActivityType
    {
        atGuildActivityea = 0,
        atGuildActivityea2 = 1,
        atGuildActivityea4 = 2,
        atGuildActivityea5 = 3,
    }
}
