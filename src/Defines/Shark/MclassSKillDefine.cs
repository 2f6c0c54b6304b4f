/*
 * Four int constants numbered 0 to 3; because they are const, their values are copied into each
 * caller at compile time.
 */
namespace Shark
{
    public static class MclassSKillDefine
    {
        public const int DEF_ONSTRASOUL_CANLEARN_CLASSLEVEL = 0;
        public const int DEF_ONSTRASOUL_CANLEARN_FUNCTIONID = 1;
        public const int DEF_ONESTARSKILL_CHILDINDEX = 2;
        public const int DEF_ONTRSASOUL_CONSUME_SKILLTYPE = 3;
    }
}
