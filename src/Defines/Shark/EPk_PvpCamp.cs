/*
 * EPPC_None, which is zero, is the only member and the default camp.
 */
namespace Shark
{
    public enum EPk_PvpCamp
    {
        EPPC_None = 0,
    }
}
