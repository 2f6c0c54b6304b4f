namespace Shark
{
    public enum LifeBarDefine
    {
        MaxPercent = 0,
        FlagPointMaxCount = 1,
    }
}
