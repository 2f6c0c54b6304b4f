namespace Shark
{
    // Function events (FuncEventManager) as the code numbers them: 0 the relive notice and 1 the
    // temp bag (Obj_MainPlayer), 3 team invites (GC_TeamInviteHandler, TipInvite), 4 guild
    // invites (TipInvite), 13 mail (GC_Sync_MailDataHandler), 15 a marriage proposal
    // (EventItem.Update clears 15); the members without such a use keep values of their own.
    public enum EFunctionType
    {
        EFT_ActivityTips = 14,
        EFT_Marry = 15,
        EFT_WorldBossTips = 2,
        EFT_MonsterHoleTips = 5,
        EFT_CompeteTeamTips = 6,
        EFT_TeamTips = 3,
        EFT_GuildTips = 4,
        EFT_LadderGame = 7,
        EFF_UpdateShow = 8,
        EFT_ApplyRankTips = 9,
        EFT_RefreshActiveNpc = 10,
        EFT_RequestFriend = 11,
        EFT_OpenBloodAwaken = 12,
    }
}
