/*
 * Numbers twelve GuaJi settings contiguously from 0 to 11; the last two use the shorter prefixes
 * EGuaJiGST_ and EGGST_ but continue the sequence.
 */
namespace Shark
{
    public enum EGuaJiGameSetType
    {
        EGuaJiGameSet_AllSwitch = 0,
        EGuaJiGameSet_White = 1,
        EGuaJiGameSet_Blue = 2,
        EGuaJiGameSet_Diamond = 3,
        EGuaJiGameSet_Yao = 4,
        EGuaJiGameSet_Other = 5,
        EGuaJiGameSet_Buy = 6,
        EGuaJiGameSet_Sale = 7,
        EGuaJiGameSet_AutoTunShi = 8,
        EGuaJiGameSet_AutoRelive = 9,
        EGuaJiGST_AutoMedicine = 10,
        EGGST_RELIVE_PROTECT = 11,
    }
}
