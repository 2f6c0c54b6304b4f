/*
 * ESubtitle is the only member, at 15, and zero is unnamed.
 */
namespace Shark
{
    public enum EShujuType
    {
        ESubtitle = 15,
    }
}
