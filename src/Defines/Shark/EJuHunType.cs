/*
 * Numbers JuHun types 0 to 7; JuHunType_Core4 is 4 but JuHunType_Core3 is 5.
 */
namespace Shark
{
    public enum EJuHunType
    {
        JuHunType_Normal = 0,
        JuHunType_Core = 1,
        JuHunType_Legend = 2,
        JuHunType_Core2 = 3,
        JuHunType_Core4 = 4,
        JuHunType_Core3 = 5,
        JuHunType_Exp = 6,
        JuHunType_Boss = 7,
    }
}
