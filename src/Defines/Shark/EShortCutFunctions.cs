namespace Shark
{
    // Function ids (EFunctionOpenID.cs) of the skill slots 1 to 5 (AutoSkillTag's order), as
    // AutoSkillPanel reads them.
    public enum EShortCutFunctions
    {
        kSkillFunction4 = EFunctionOpen.ShenTongSkill1,
        kSkillFunction = EFunctionOpen.ShenTongSkill2,
        kSkillFunction2 = EFunctionOpen.ShenTongSkill3,
        kSkillFunction3 = EFunctionOpen.ShenTongSkill4,
        kSkillFunction5 = EFunctionOpen.ShenTongSkill5,
    }
}
