namespace Shark
{
    public enum EM_QualityId
    {
        EM_QualityId_Blue = 0,
        EM_QualityId_Purple = 1,
    }
}
