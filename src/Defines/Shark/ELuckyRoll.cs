/*
 * Lists two lucky roll counts: free 0 and money-bought 1.
 */
namespace Shark
{
    public enum ELuckyRoll
    {
        Free_Count = 0,
        Money_Buy_Count = 1,
    }
}
