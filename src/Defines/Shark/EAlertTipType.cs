/*
 * Declares one alert tip kind, EAT_TooPurple, at value 0.
 */
namespace Shark
{
    public enum EAlertTipType
    {
        EAT_TooPurple = 0,
    }
}
