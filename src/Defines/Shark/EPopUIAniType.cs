/*
 * Only the value 2 is named, and the default, zero, has no member.
 */
namespace Shark
{
    public enum EPopUIAniType
    {
        EPUAT_UpToCenterScale = 2,
    }
}
