/*
 * Star picture states: Lighted, Redraw and Unlight, numbered 0 to 2.
 */
namespace Shark
{
    public enum eStarPictureState
    {
        Lighted = 0,
        Redraw = 1,
        Unlight = 2,
    }
}
