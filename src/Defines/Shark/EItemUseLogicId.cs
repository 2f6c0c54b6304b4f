/*
 * Numbers eleven item-use behaviours 0 to 10; the Active entries sit together at 6 to 9.
 */
namespace Shark
{
    public enum EItemUseLogicId
    {
        SummonMeteor = 0,
        CreateEffect = 1,
        ChangeJob = 2,
        InstantTreatment = 3,
        RollBackVIP = 4,
        OpenUIPage = 5,
        ActiveTransfiguration = 6,
        ActiveMount = 7,
        ActiveWing = 8,
        ActiveAvatar = 9,
        CougarBuster = 10,
    }
}
