/*
 * Special skill event ids for the photo-end and photo sub-UI events.
 */
namespace Shark
{
    public static class SkillSpecialEvent
    {
        public const int SendPhotoEnd = 0;
        public const int OpenPhotoSubUI = 1;
    }
}
