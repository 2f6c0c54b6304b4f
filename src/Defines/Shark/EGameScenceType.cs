/*
 * Declares one game scene type, Arena, at value 0.
 */
namespace Shark
{
    public enum EGameScenceType
    {
        Arena = 0,
    }
}
