/*
 * Lists item class codes with explicit values, including ClassItem_Normal at -1.
 */
namespace Shark
{
    public enum EClass
    {
        ClassItem_Normal = -1,
        ClassItem_Equip = 4,
        ClassItem_JuHun = 34,
    }
}
