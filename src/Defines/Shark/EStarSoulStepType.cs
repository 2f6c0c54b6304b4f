/*
 * Only the value 21 is named, matching the digits in ESS_21.
 */
namespace Shark
{
    public enum EStarSoulStepType
    {
        ESS_21 = 21,
    }
}
