/*
 * Declares one fellow quality, EFQ_White, valued 0.
 */
namespace Shark
{
    public enum EFellowQuality
    {
        EFQ_White = 0,
    }
}
