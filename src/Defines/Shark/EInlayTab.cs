/*
 * Numbers four inlay tabs 0 to 3 in declaration order.
 */
namespace Shark
{
    public enum EInlayTab
    {
        EQUIP_COMPOSE = 0,
        DIAMOND_COMPOUND = 1,
        BAOSHIHECHENG = 2,
        BENYUAN_HECHENG = 3,
    }
}
