/*
 * Declares one level constant, EM_Level_499, whose value is 499.
 */
namespace Shark
{
    public enum EM_Level
    {
        EM_Level_499 = 499,
    }
}
