/*
 * Five sound id constants where each name's digits repeat its value, so ID_22020 is 22020.
 */
namespace Shark
{
    public static class EUISoundID
    {
        public const int ID_22001 = 22001;
        public const int ID_22002 = 22002;
        public const int ID_22003 = 22003;
        public const int ID_22020 = 22020;
        public const int ID_22021 = 22021;
    }
}
