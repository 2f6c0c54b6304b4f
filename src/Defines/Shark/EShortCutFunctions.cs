namespace Shark
{
    public enum EShortCutFunctions
    {
        kSkillFunction4 = 0,
        kSkillFunction = 1,
        kSkillFunction2 = 2,
        kSkillFunction3 = 3,
        kSkillFunction5 = 4,
    }
}
