/*
 * Reasons for opening the temporary backpack; only the empty case is defined.
 */
namespace Shark
{
    public enum eOpenTempBackPackBagReason
    {
        TEMP_BACKPACK_IS_EMPTY = 0,
    }
}
