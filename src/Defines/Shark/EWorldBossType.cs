/*
 * Several names share values: ePersonal and WBT_XuanFeng are both 3, and Destory and WBT_XuanLong
 * are both 1.
 */
namespace Shark
{
    public enum EWorldBossType
    {
        ePersonal = 3,
        Destory = 1,
        Monster = 6,
        WBT_XuanMu = 0,
        WBT_XuanLong = 1,
        WBT_ChunYang = 2,
        WBT_XuanFeng = 3,
        WBT_WuJi = 4,
        WBT_LiuYun = 5,
        Point = 9,
        General = 10,
        Dungeon = 11,
    }
}
