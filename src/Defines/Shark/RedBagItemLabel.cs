/*
 * Label slots of a red bag item: Data, Score and Dic.
 */
namespace Shark
{
    public enum RedBagItemLabel
    {
        Data = 0,
        Score = 1,
        Dic = 2,
    }
}
