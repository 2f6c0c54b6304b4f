/*
 * A static class nesting two one-member enums, each starting at zero.
 */
namespace Shark
{
    public static class FuncOpen
    {
        public enum EFunFunction
        {
            EFF_Hole = 0,
        }

        public enum EFuncUI
        {
            YunGou = 0,
        }
    }
}
