/*
 * Success is 1, so zero, the default, means InvalidRoleName.
 */
namespace Shark
{
    public enum ERetCreateCharType
    {
        InvalidRoleName = 0,
        Success = 1,
    }
}
