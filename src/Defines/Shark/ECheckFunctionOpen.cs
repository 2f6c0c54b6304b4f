/*
 * Declares one function-open check, ECFO_VIP_MopUpFunction, valued 0.
 */
namespace Shark
{
    public enum ECheckFunctionOpen
    {
        ECFO_VIP_MopUpFunction = 0,
    }
}
