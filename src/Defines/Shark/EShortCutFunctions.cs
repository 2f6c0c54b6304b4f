namespace Shark
{
    // Function ids (EFunctionOpenID.cs) of the skill slots 1 to 5 (AutoSkillTag's order), as
    // AutoSkillPanel reads them.
    public enum EShortCutFunctions
    {
        kSkillFunction4 = 140,
        kSkillFunction = 42,
        kSkillFunction2 = 43,
        kSkillFunction3 = 64,
        kSkillFunction5 = 44,
    }
}
