/*
 * A static class with one constant, UI2D, equal to zero.
 */
namespace Shark
{
    public static class LayerEnum
    {
        public const int UI2D = 0;
    }
}
