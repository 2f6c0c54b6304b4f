/*
 * Lists three lucky roll item labels, Name, Cost and EchragNum, valued 0 to 2.
 */
namespace Shark
{
    public enum ELuckyRollItemLabel
    {
        Name = 0,
        Cost = 1,
        EchragNum = 2,
    }
}
