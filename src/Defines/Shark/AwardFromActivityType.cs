/*
 * Lists four sources an award can come from, valued 0 to 3.
 */
namespace Shark
{
    public enum AwardFromActivityType
    {
        ExpCopyScene = 0,
        OpenByDrugBtn = 1,
        OpenByShouHuBtn = 2,
        SealCopyScene = 3,
    }
}
