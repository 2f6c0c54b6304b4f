/*
 * Lists two effect sound ids, EES_Male_Btn02 0 and EES_Button_Click 1.
 */
namespace Shark
{
    public enum EEffectSoundId
    {
        EES_Male_Btn02 = 0,
        EES_Button_Click = 1,
    }
}
