/*
 * Open type constants; only CenterClose, with the value 2, is defined.
 */
namespace Shark
{
    public static class OpenType
    {
        public const int CenterClose = 2;
    }
}
