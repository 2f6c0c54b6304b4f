/*
 * UI string ids; GetNewSQName is string id 611.
 */
namespace Shark
{
    public static class UIInforString
    {
        public const int GetNewSQName = 611;
    }
}
