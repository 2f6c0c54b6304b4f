namespace Shark
{
    public enum EWorldBossType
    {
        ePersonal = 0,
        Destory = 1,
        Monster = 2,
        WBT_XuanMu = 3,
        WBT_XuanLong = 4,
        WBT_ChunYang = 5,
        WBT_XuanFeng = 6,
        WBT_WuJi = 7,
        WBT_LiuYun = 8,
        Point = 9,
        General = 10,
        Dungeon = 11,
    }
}
