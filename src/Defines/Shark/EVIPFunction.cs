/*
 * EVIPFunction_ChatLink is the only member, with value zero.
 */
namespace Shark
{
    public enum EVIPFunction
    {
        EVIPFunction_ChatLink = 0,
    }
}
