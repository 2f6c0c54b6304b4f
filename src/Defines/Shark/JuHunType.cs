/*
 * Six kinds numbered 0 to 5, in pairs of tough and health.
 */
namespace Shark
{
    public enum JuHunType
    {
        ToughMan = 0,
        HealthMan = 1,
        ToughProPoint = 2,
        HealthProPoint = 3,
        ToughShengLing = 4,
        HealthShengLing = 5,
    }
}
