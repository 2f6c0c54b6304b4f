/*
 * Plain int constants: four role ids from 1 to 4, FIRST_OPEN ids 5 and 6, and _DIV values of 10,
 * 10 and 100.
 */
namespace Shark
{
    public static class FirstOpenDefine
    {
        public const int DEF_AOE_ROLE_DIV = 10;
        public const int DEF_ROLE_SOLDIER_RED = 1;
        public const int DEF_ROLE_FAIRY_BLUE = 2;
        public const int DEF_ROLE_WIZARD_YELLOW = 3;
        public const int DEF_ROLE_TAOIST_GREEN = 4;
        public const int DEF_FIRST_OPEN_HANYING = 5;
        public const int DEF_FIRST_OPEN_CHANGESOUL = 6;
        public const int DEF_ROLE_SINGLE_DIV = 10;
        public const int DEF_MERGE_DIV = 100;
    }
}
