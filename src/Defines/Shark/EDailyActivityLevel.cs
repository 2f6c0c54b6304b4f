/*
 * Declares one daily activity level, Big, at value 0.
 */
namespace Shark
{
    public enum EDailyActivityLevel
    {
        Big = 0,
    }
}
