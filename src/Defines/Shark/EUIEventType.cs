namespace Shark
{
    public enum EUIEventType
    {
        Team = 0,
        Guild = 1,
        Activity = 2,
        GuaJiTunshi = 3,
        FriendPoint = 4,
        GuaJiEquipJianding = 5,
        Vip到期 = 6,
        补充药水 = 7,
        钻石寻宝 = 8,
        武器守护 = 9,
    }
}
