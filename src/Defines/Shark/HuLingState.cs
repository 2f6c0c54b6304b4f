/*
 * Four states where Create is 0 and Init comes last at 3.
 */
namespace Shark
{
    public enum HuLingState
    {
        Create = 0,
        Level = 1,
        AddExp = 2,
        Init = 3,
    }
}
