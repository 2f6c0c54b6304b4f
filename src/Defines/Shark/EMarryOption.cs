/*
 * Declares one marry option, EMO_TimeOutCanale, with value 0.
 */
namespace Shark
{
    public enum EMarryOption
    {
        EMO_TimeOutCanale = 0,
    }
}
