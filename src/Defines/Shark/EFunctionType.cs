namespace Shark
{
    public enum EFunctionType
    {
        EFT_ActivityTips = 0,
        EFT_Marry = 1,
        EFT_WorldBossTips = 2,
        EFT_MonsterHoleTips = 3,
        EFT_CompeteTeamTips = 4,
        EFT_TeamTips = 5,
        EFT_GuildTips = 6,
        EFT_LadderGame = 7,
        EFF_UpdateShow = 8,
        EFT_ApplyRankTips = 9,
        EFT_RefreshActiveNpc = 10,
        EFT_RequestFriend = 11,
        EFT_OpenBloodAwaken = 12,
    }
}
