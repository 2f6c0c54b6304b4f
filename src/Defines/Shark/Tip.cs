/*
 * Tip ids whose value matches the name suffix: Tip_Guild_26 is 26.
 */
namespace Shark
{
    public enum Tip
    {
        Tip_Guild_26 = 26,
    }
}
