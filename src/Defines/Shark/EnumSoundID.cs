/*
 * Three int constants numbered 0 to 2, where eSID_UI_ComClick1 is 1.
 */
namespace Shark
{
    public static class EnumSoundID
    {
        public const int FriendMusic = 0;
        public const int eSID_UI_ComClick1 = 1;
        public const int eSID_UI_ComClick = 2;
    }
}
