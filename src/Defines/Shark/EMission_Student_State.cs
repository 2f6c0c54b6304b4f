/*
 * Its single member equals zero, which is also the enum default.
 */
namespace Shark
{
    public enum EMission_Student_State
    {
        EMission_Student_State_Complete = 0,
    }
}
