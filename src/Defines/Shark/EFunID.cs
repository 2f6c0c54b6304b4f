/*
 * Declares one function id, EFUNCTION_ENTERGUILDSCENE, valued 0.
 */
namespace Shark
{
    public enum EFunID
    {
        EFUNCTION_ENTERGUILDSCENE = 0,
    }
}
