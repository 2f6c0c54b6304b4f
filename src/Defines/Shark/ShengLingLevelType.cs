/*
 * ShengLing level types: PetShengLing and PetMountShengLing, 0 and 1.
 */
namespace Shark
{
    public enum ShengLingLevelType
    {
        PetShengLing = 0,
        PetMountShengLing = 1,
    }
}
