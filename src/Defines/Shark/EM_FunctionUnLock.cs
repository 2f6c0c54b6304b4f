/*
 * Numbers twenty-six unlockable functions contiguously from 0 to 25; appending at the end keeps
 * the existing values, while inserting anywhere else shifts every later value.
 */
namespace Shark
{
    public enum EM_FunctionUnLock
    {
        OpenTujie = 0,
        OpenShenBing = 1,
        OpenTunShi = 2,
        OpenDiamondLvlUp = 3,
        OpenSuit = 4,
        OpenInlay = 5,
        OpenQH = 6,
        OpenXueMai = 7,
        OpenXingHun = 8,
        OpenJingLing = 9,
        OpenCard = 10,
        OpenPet = 11,
        OpenSuiCong = 12,
        OpenRuNeng = 13,
        OpenWing = 14,
        OpenXiLian = 15,
        OpenJuHun = 16,
        OpenAvatar = 17,
        OpenShenShou = 18,
        OpenWorldBoss = 19,
        OpenTreasureHut = 20,
        OpenSupreme = 21,
        OpenWing_LevelUp = 22,
        OPEN_FULING = 23,
        OpenLingBao = 24,
        OpenZhuHun = 25,
    }
}
