namespace Shark
{
    public enum FunctionOpenType
    {
        ShenTong = 0,
        ChangeShenTong = 1,
        PassiveSkill = 2,
        StartSky = 3,
        TianFu = 4,
    }
}
