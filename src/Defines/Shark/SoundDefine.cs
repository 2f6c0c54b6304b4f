/*
 * Constant SECTOR_SKYDRAGEN_CAMERA_SHAKE, value 0, the only one defined.
 */
namespace Shark
{
    public static class SoundDefine
    {
        public const int SECTOR_SKYDRAGEN_CAMERA_SHAKE = 0;
    }
}
