/*
 * Two options: CancelAll is 0 and CancelTrust is 1.
 */
namespace Shark
{
    public enum EOptOnCSEnd
    {
        CancelAll = 0,
        CancelTrust = 1,
    }
}
