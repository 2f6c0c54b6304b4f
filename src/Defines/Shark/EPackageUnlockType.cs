/*
 * The single unlock kind, EPUT_YunaBao, equals zero and is the default.
 */
namespace Shark
{
    public enum EPackageUnlockType
    {
        EPUT_YunaBao = 0,
    }
}
