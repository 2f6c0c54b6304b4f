/*
 * Only the value 9 is named, as ID_AER_9, and zero has none.
 */
namespace Shark
{
    public enum EXianYuActivity
    {
        ID_AER_9 = 9,
    }
}
