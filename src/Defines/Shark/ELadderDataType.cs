/*
 * Lists three ladder data kinds: Other 0, FinalRank 1 and MyData 2.
 */
namespace Shark
{
    public enum ELadderDataType
    {
        Other = 0,
        FinalRank = 1,
        MyData = 2,
    }
}
