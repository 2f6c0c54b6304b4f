/*
 * Bind kinds 0 to 2, with EOBT_None at zero as the default.
 */
namespace Shark
{
    public enum EObjBindType
    {
        EOBT_None = 0,
        EObj_Bind_TeamShip = 1,
        ObjBindPlayerWithShip = 2,
    }
}
