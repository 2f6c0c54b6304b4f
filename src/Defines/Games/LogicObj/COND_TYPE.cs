/*
 * Four condition types numbered 0 to 3, from COND_CHANGEMAP to COND_ITEM.
 */
namespace Games.LogicObj
{
    public enum COND_TYPE
    {
        COND_CHANGEMAP = 0,
        COND_BUILD = 1,
        COND_UIEVENT = 2,
        COND_ITEM = 3,
    }
}
