/*
 * Declares one lucky roll item button, Echarge, at value 0.
 */
namespace Shark
{
    public enum ELuckyRollItemButton
    {
        Echarge = 0,
    }
}
