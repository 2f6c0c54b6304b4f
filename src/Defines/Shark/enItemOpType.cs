/*
 * Item operation types; only IS_Stall, value 0, is defined.
 */
namespace Shark
{
    public enum enItemOpType
    {
        IS_Stall = 0,
    }
}
