/*
 * Lists quality presets whose values don't follow rank: VeryHigh 1, High 2, Medium 3.
 */
namespace Shark
{
    public enum EGameQualitySetting
    {
        Low = 0,
        VeryHigh = 1,
        High = 2,
        Medium = 3,
        Custom = 4,
    }
}
