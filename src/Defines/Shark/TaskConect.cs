/*
 * Task connect operations numbered 0 to 2: add, activity and remove.
 */
namespace Shark
{
    public enum TaskConect
    {
        emConect_Add = 0,
        emConect_Avtivity = 1,
        emConect_Remove = 2,
    }
}
