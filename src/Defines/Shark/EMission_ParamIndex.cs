/*
 * Two indices, 0 and 1, for the student state and the student key.
 */
namespace Shark
{
    public enum EMission_ParamIndex
    {
        ParamIndex_Student_State = 0,
        ParamIndex_Student_Key = 1,
    }
}
