/*
 * Lists three custom dialog functions, numbered 0 to 2 in order.
 */
namespace Shark
{
    public enum EDialogCustomFunc
    {
        eDCF_Team = 0,
        eDCF_Card_Draw = 1,
        eDCF_RoundMission = 2,
    }
}
