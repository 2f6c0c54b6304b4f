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
        Liver = 8,
        Heart = 9,
        Stomach = 10,
        Gallbladder = 11,
        Lung = 12,
        Spleen = 13,
        Kidney = 14,
        EBYC_Max = 15,
    }
}
