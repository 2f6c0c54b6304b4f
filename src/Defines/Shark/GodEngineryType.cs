/*
 * EngineryType_GodEnergy is the only member, with value zero.
 */
namespace Shark
{
    public enum GodEngineryType
    {
        EngineryType_GodEnergy = 0,
    }
}
