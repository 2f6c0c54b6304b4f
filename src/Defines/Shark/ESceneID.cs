/*
 * Four scene ids numbered 0 to 3 in declaration order.
 */
namespace Shark
{
    public enum ESceneID
    {
        Esid_PvP_Contest_Wait = 0,
        TestTwo = 1,
        KnightHideout = 2,
        DefendaceCar = 3,
    }
}
