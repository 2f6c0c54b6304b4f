/*
 * FIXED_CAMERA is the only member and equals zero.
 */
namespace Shark
{
    public enum FreeCameraType
    {
        FIXED_CAMERA = 0,
    }
}
