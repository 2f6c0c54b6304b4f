/*
 * Lists two item acquisition paths: game shop 0 and NPC shop 1.
 */
namespace Shark
{
    public enum EGetPath
    {
        EGP_Shop_Game = 0,
        EGP_NPCShop = 1,
    }
}
