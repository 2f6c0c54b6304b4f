/*
 * One constant whose name carries its own value, 1000105.
 */
namespace Shark
{
    public static class EUISoundFile
    {
        public const int s1000105 = 1000105;
    }
}
