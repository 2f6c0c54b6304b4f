namespace Shark
{
    public enum EFunctionOpen
    {
        CardOpen = 0,
        EOpen_FesGroupPointButton = 1,
        FunctionOpen_145 = 145,
        FunctionOpen_187 = 187,
        EOpen_CoupleLangManxianshi = 4,
        Rid = 5,
        Flying = 6,
        AutoCombat = 51,
        ShenTongSkill1 = 8,
        ShenTongSkill2 = 9,
        ShenTongSkill3 = 10,
        ShenTongSkill4 = 11,
        ShenTongSkill5 = 12,
        Rune_Compos = 13,
        FO_ActivityButton = 14,
        FO_ZhuanZhiAniamtion = 15,
        FO_RunTournament = 16,
        FO_Pet = 17,
        FO_YunOpen = 18,
        FriendInvite = 19,
    }

    public enum eFunctionOpen
    {
        FUNCTIONOPEN_CUILIAN = 0,
    }
}
