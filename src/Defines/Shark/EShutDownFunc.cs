/*
 * Two function ids: SDFunc_FuLiDaTing is 0 and SDFunc_Eternal_Treasure is 1.
 */
namespace Shark
{
    public enum EShutDownFunc
    {
        SDFunc_FuLiDaTing = 0,
        SDFunc_Eternal_Treasure = 1,
    }
}
