/*
 * Lists two dye targets: Cloth 0 and Hair 1.
 */
namespace Shark
{
    public enum EDyeType
    {
        Cloth = 0,
        Hair = 1,
    }
}
