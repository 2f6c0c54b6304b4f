/*
 * Lists three name-change results; Can is 0, so it is the default.
 */
namespace Shark
{
    public enum EChangeNameResule
    {
        Can = 0,
        Empty = 1,
        InvalidChar = 2,
    }
}
