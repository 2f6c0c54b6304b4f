/*
 * A nested static class holding one object type constant equal to zero.
 */
namespace Shark
{
    public static class GateServer
    {
        public static class Enu_ObjType
        {
            public const int OBJTYPE_CHARACTER = 0;
        }
    }
}
