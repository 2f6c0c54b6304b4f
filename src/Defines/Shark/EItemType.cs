namespace Shark
{
    public enum EItemType
    {
        BenYuan = 0,
        Type_Common = 1,
        Type_Branch = 2,
        Common = 3,
        GoodPig = 4,
        BadPig = 5,
    }
}
