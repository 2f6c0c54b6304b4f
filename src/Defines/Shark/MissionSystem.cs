/*
 * Ids of the player mission lists, nested two levels deep as
 * MissionSystem.PlayerMissionList.EPlayerMissionListId; the values run from 0 to 12 in declaration
 * order, so each name's value is its position in the enum.
 */
namespace Shark
{
    public static class MissionSystem
    {
        public static class PlayerMissionList
        {
            public enum EPlayerMissionListId
            {
                KaiFuPaiHang = 0,
                YvFuXinYuan = 1,
                YSDK = 2,
                YiJieYuanJi = 3,
                Oppo = 4,
                Vivo = 5,
                ChangeJob = 6,
                SevenDayActivity = 7,
                Shop = 8,
                Treasure = 9,
                WorldLevel = 10,
                Recharge = 11,
                XianyuActivity = 12,
            }
        }
    }
}
