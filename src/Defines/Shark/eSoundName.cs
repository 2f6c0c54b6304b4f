namespace Shark
{
    public static class eSoundName
    {
        public const int s_Sound_item_decompound = 0;
    }
}
