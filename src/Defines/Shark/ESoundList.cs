/*
 * A static class with one int constant, ESL_Touch, equal to zero.
 */
namespace Shark
{
    public static class ESoundList
    {
        public const int ESL_Touch = 0;
    }
}
