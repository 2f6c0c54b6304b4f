/*
 * ZhenQi kinds: ToughExp and HealthExp, numbered 0 and 1.
 */
namespace Shark
{
    public enum ZhenQiType
    {
        ToughExp = 0,
        HealthExp = 1,
    }
}
