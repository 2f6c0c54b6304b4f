/*
 * Its one member, Pt_GuaJi, is zero and is also the enum default.
 */
namespace Shark
{
    public enum EMissionPuzzle_Type
    {
        Pt_GuaJi = 0,
    }
}
