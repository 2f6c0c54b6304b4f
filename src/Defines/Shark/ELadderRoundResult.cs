/*
 * Lists ladder round outcomes: Draw 0, Win 1 and Lose 2; Draw is the default.
 */
namespace Shark
{
    public enum ELadderRoundResult
    {
        Draw = 0,
        Win = 1,
        Lose = 2,
    }
}
