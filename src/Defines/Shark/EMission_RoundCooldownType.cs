/*
 * Two cooldown kinds: eMRCT_General is 0 and eMRCT_MVP is 1.
 */
namespace Shark
{
    public enum EMission_RoundCooldownType
    {
        eMRCT_General = 0,
        eMRCT_MVP = 1,
    }
}
