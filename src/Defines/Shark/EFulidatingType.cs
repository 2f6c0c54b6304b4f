/*
 * Declares one kind, EFUlidating_Block, with value 0.
 */
namespace Shark
{
    public enum EFulidatingType
    {
        EFUlidating_Block = 0,
    }
}
