/*
 * Holds two bonus constants as integers, OwlAir 0 and OutRound 1.
 */
namespace Shark
{
    public static class EBounsType
    {
        public const int OwlAir = 0;
        public const int OutRound = 1;
    }
}
