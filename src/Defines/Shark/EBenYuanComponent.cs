/*
 * Gives the BenYuan slots two name sets over the values 1 to 7; the organ names alias the EBYC_
 * names in a different order.
 */
namespace Shark
{
    public enum EBenYuanComponent
    {
        EBYC_None = 0,
        EBYC_Hp = 1,
        EBYC_DefenceEffect = 2,
        EBYC_AP = 3,
        EBYC_Jump = 4,
        EBYC_Critical = 5,
        EBYC_CriticalEffect = 6,
        EBYC_Defence = 7,
        Liver = 1,
        /// <summary>
        /// Heart equals 7, the same value as EBYC_Defence.
        /// </summary>
        Heart = 7,
        Stomach = 2,
        Gallbladder = 3,
        Lung = 4,
        Spleen = 5,
        Kidney = 6,
        /// <summary>
        /// EBYC_Max is 15, above the highest slot value, 7.
        /// </summary>
        EBYC_Max = 15,
    }
}
