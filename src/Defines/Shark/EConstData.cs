namespace Shark
{
    public enum EConstData
    {
        ONE_WEEK = 0,
        MAX_LEVEL = 1,
    }
}
