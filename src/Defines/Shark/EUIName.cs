namespace Shark
{
    public static class EUIName
    {
        public const int RuneUI = 0;
    }
}
