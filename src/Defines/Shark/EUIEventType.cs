namespace Shark
{
    // The first five are function events (FuncEventManager.AddCacheEventQueue), numbered as
    // EFunctionType numbers them: team and guild invites 3 and 4 (GC_TeamInviteHandler,
    // TipInvite), the activity tip 14 (EFT_ActivityTips), the idle devour result 7 (its
    // GuaJiTunShiData, as EventQueueUILogic's 7 and GC_EquipTunSHiByGuaJi_Ret_Handler read it);
    // friend points take a value of their own, clear of the relive (0) and temp bag (1) events.
    // The others are the new-event panel's (FuncEventManager.AddNewEventQueue), numbered as
    // EventQueueUILogic.InitNewEventPanel shows them: the VIP expiry as EventType.VipExpires, the
    // wound medicine running short 9 (CheckMedicne), a guardian's renewal 10 (its nIndexShouhu).
    public enum EUIEventType
    {
        Team = 3,
        Guild = 4,
        Activity = 14,
        GuaJiTunshi = 7,
        FriendPoint = 12,
        GuaJiEquipJianding = 5,
        Vip到期 = 3,
        补充药水 = 9,
        钻石寻宝 = 8,
        武器守护 = 10,
    }
}
