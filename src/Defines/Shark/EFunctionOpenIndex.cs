/*
 * Declares one function-open index, FOI_TEAM_UNLOCK, at value 0.
 */
namespace Shark
{
    public enum EFunctionOpenIndex
    {
        FOI_TEAM_UNLOCK = 0,
    }
}
