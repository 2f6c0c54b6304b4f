/*
 * Declares one currency UI action, UPDATE_TAG, with value 0.
 */
namespace Shark
{
    public enum ECurrencyUIActiveType
    {
        UPDATE_TAG = 0,
    }
}
