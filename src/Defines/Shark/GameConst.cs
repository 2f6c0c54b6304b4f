/*
 * One constant whose value, 11002, repeats the digits in its name.
 */
namespace Shark
{
    public static class GameConst
    {
        public const int StringInfo11002 = 11002;
    }
}
