/*
 * Lists two quality ids, blue 2 and purple 3, with none at 0.
 */
namespace Shark
{
    public enum EM_QualityId
    {
        EM_QualityId_Blue = 2,
        EM_QualityId_Purple = 3,
    }
}
