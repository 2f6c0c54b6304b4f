/*
 * Green is 1 and Red is 5, and zero is not named.
 */
namespace Shark
{
    public enum ItemQualityDefine
    {
        Green = 1,
        Red = 5,
    }
}
