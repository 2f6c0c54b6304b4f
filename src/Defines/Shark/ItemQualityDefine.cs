namespace Shark
{
    public enum ItemQualityDefine
    {
        Green = 0,
        Red = 1,
    }
}
