/*
 * Holds one function id, BianJiuQiMa, as integer constant 0.
 */
namespace Shark
{
    public static class EFunctionIDDefine
    {
        public const int BianJiuQiMa = 0;
    }
}
