namespace Shark
{
    // Function ids (EFunctionOpenID.cs) of the skill screen's tabs.
    public enum FunctionOpenType
    {
        ShenTong = 237,
        ChangeShenTong = 238,
        PassiveSkill = 239,
        StartSky = 240,
        TianFu = 241,
    }
}
