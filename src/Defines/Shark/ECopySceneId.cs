/*
 * Numbers four copy scenes 0 to 3; the digits in their names are not their values.
 */
namespace Shark
{
    public enum ECopySceneId
    {
        ECopySceneId_WushuangJuHun_25_75_2 = 0,
        ECopySceneId_WushuangJuHun_75_125_2 = 1,
        ECopySceneId_WushuangJuHun_125_175_2 = 2,
        ECopySceneId_SanGuoXiLian_1 = 3,
    }
}
