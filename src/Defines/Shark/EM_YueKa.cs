/*
 * Declares one YueKa state, EMYueKa_NoMonth, valued 0, the default.
 */
namespace Shark
{
    public enum EM_YueKa
    {
        EMYueKa_NoMonth = 0,
    }
}
