namespace Shark
{
    // Function ids (EFunctionOpenID.cs): the five skill slots are the functions that AutoSkillPanel
    // reads for them (140, 42, 43, 64, 44), the invitation of friends is 1 (the special function of
    // GC_SyncFunctionOpen_Handler), auto combat 51.
    public enum EFunctionOpen
    {
        CardOpen = 227,
        EOpen_FesGroupPointButton = 228,
        FunctionOpen_145 = 145,
        FunctionOpen_187 = 187,
        EOpen_CoupleLangManxianshi = 229,
        Rid = 230,
        Flying = 231,
        AutoCombat = 51,
        ShenTongSkill1 = 140,
        ShenTongSkill2 = 42,
        ShenTongSkill3 = 43,
        ShenTongSkill4 = 64,
        ShenTongSkill5 = 44,
        Rune_Compos = 232,
        FO_ActivityButton = 233,
        FO_ZhuanZhiAniamtion = 234,
        FO_RunTournament = 235,
        FO_Pet = EFunctionOpenID.PetTab,
        FO_YunOpen = 236,
        FriendInvite = 1,
    }

    public enum eFunctionOpen
    {
        FUNCTIONOPEN_CUILIAN = 0,
    }
}
