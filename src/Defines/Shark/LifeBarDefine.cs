/*
 * Life bar limits: a 100 percent maximum and three flag points.
 */
namespace Shark
{
    public enum LifeBarDefine
    {
        MaxPercent = 100,
        FlagPointMaxCount = 3,
    }
}
